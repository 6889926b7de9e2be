// Plays one session as a player would: the menu, play, hunt mode, a level, the objective closed, the
// bull struck by hurdles until the lose screen, and back to the menu; after each step it prints what
// the player sees. The engine's own log (Debug.Log) goes to standard error.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly string[] panels =
    {
        "Menu", "RateUs", "HelpScreen", "ExitDialog", "LevelSelection", "HuntMode", "Level1", "PleaseWait",
        "Objective", "Dashboard", "PauseDialog", "GameOver", "GameOverFreeMode", "LevelComplete",
    };

    static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        Step("The game starts", 1f);
        var menu = GameObject.Find("MainMenu").GetComponent<MainMenuUI>();
        if (menu.rateus.activeSelf) menu.RateUsLater();
        Step("Rate-us prompt answered later", 6f);
        menu.Playgame();
        Step("Play pressed", 0.1f);
        var selection = GameObject.Find("LevelSelection").GetComponent<LevelSelection>();
        selection.modeSelection(1);
        Step("Hunt mode chosen", 0.1f);
        selection.LevelPresBtn();
        Step("Level 1 pressed", 1f);
        Step("Loading", 3f);
        GameObject.Find("LevelManager").GetComponent<LevelManager>().CloseObjective();
        Step("Objective closed", 0.1f);
        var hurdle = GameObject.Find("Hurdle").GetComponent<Collider>();
        while (GameObject.Find("GameOver") == null)
        {
            GameObject.Find("Bull").SendMessage("OnTriggerEnter", hurdle);
            Step("The bull is struck by a hurdle", 0.5f);
        }
        Step("Lose screen", 2f);
        GameObject.Find("GameManager").GetComponent<GameManager>().MainMenu();
        Step("Main menu pressed", 0.5f);
    }

    static void Step(string what, float seconds)
    {
        Host.Run(seconds);
        Console.WriteLine(what + " (" + Host.scene + ", time scale " + Time.timeScale + ")");
        Console.WriteLine("  open: " + string.Join(", ", panels.Where(p => GameObject.Find(p) != null)));
        var health = GameObject.Find("HealthBar");
        if (health != null)
            Console.WriteLine("  health bar " + health.GetComponent<Slider>().value + ", hunt target " + GameObject.Find("Total").GetComponent<Text>().text);
    }
}
