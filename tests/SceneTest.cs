// Each test starts from a new run of the game in the example's scenes, one test at a time, since the
// project keeps shared static state (setValues, Preferences, the stand-in's scene). The engine's log
// is kept per test in `log`.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetError(log);
        Scenes.Register();
        NewRun();
        Preferences.Instance.Reset();
    }

    /// <summary>As a new start of the program: of the last run only what PlayerPrefs saved is left.</summary>
    protected static void NewRun()
    {
        Host.Reset();
        typeof(setValues).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Preferences).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>The menu opened and Play pressed, as a player does.</summary>
    protected static LevelSelection OpenSelection()
    {
        Host.Load(0);
        Host.Frame();
        Find<MainMenuUI>("MainMenu").Playgame();
        Host.Frame();
        return Find<LevelSelection>("LevelSelection");
    }

    /// <summary>A mode and a level chosen from the menu, and the hunt scene started.</summary>
    protected static GameManager Hunt(int mode, int level)
    {
        var selection = OpenSelection();
        selection.modeSelection(mode);
        selection.LevelsCommon(level);
        while (Host.scene != "GamePlay") Host.Frame();
        Host.Frame();
        return Find<GameManager>("GameManager");
    }
}
