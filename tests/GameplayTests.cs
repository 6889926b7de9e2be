/*
 * Plays the hunt scene the way a player reaches it: Hunt picks a mode and level from the menu, and
 * CloseObjective dismisses the opening panel. Each test then checks life, timers, sounds, dialogs
 * and saved progress. The tests share static game state, so each one relies on the base class
 * starting a fresh run. Paired Host.Run calls bracket when a delayed effect is expected; for
 * example, 0.9 s then 0.2 s places it between 0.9 and 1.1 s.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// Reads the AudioSource on the active object of that name; a missing object makes GetComponent
    /// run on null and throw.
    /// </summary>
    static bool Playing(string sound) { return Find<AudioSource>(sound).isPlaying; }

    /// <summary>
    /// Closes the objective panel every hunt opens with; until then time stays frozen, so most
    /// tests call this first.
    /// </summary>
    static LevelManager CloseObjective()
    {
        var level = Find<LevelManager>("LevelManager");
        level.CloseObjective();
        return level;
    }

    /// <summary>
    /// Sends the trigger message straight to the bull, so the test picks the touching collider
    /// without any physics step.
    /// </summary>
    static void Hit(Collider by) { GameObject.Find("Bull").SendMessage("OnTriggerEnter", by); }

    [Fact]
    public void HuntStartShowsTheObjectiveWithTimeFrozen()
    {
        var game = Hunt(1, 2);
        var level = Find<LevelManager>("LevelManager");
        // Mode 1 starts with a threshold of 11 kills, no kills yet and full life of 100; the Total
        // label shows the same 11.
        Assert.Equal(11, setValues.Instance.EnemiesThreshold);
        Assert.Equal(0, setValues.Instance.EnemiesCounter);
        Assert.Equal(100, setValues.Instance.playerLife);
        Assert.Equal(1, Preferences.Instance.Level);
        Assert.Equal("11", Find<Text>("Total").text);
        Assert.True(game.dashBoard.activeSelf);
        Assert.Equal(100f, game.timeSlider.maxValue);
        Assert.True(Find<AudioSource>("GAME PLAY").enabled);
        Assert.True(setValues.Instance.isComeFromGameplay);
        Assert.True(level.storyBoard[1].activeInHierarchy);
        Assert.False(level.storyBoard[0].activeSelf);
        // Time is still frozen two seconds on, so the game waits on the panel and not on a timer.
        Host.Run(2f);
        Assert.Equal(0f, Time.timeScale);

        CloseObjective();
        Assert.False(level.levels.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(Playing("PEOPLE SCREAM -- 02") && Playing("DEER RUNNING"));
        Assert.True(Find<Image>("Joystick").enabled && Find<Image>("JoystickCover").enabled);

        // Reopening the info shows the same storyboard page and hides the joystick at once, but
        // time stops only between 0.9 and 1.1 s later, along with the audio.
        level.OnGameInfo();
        Assert.True(level.storyBoard[1].activeInHierarchy);
        Assert.False(Find<Image>("Joystick").enabled);
        Host.Run(0.9f);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void FreeModeHuntStart()
    {
        // Free mode (0) has no Peoples or Hunt objects, a Total of 0, and storyboard page 0
        // instead of page 1.
        Hunt(0, 1);
        var level = Find<LevelManager>("LevelManager");
        Assert.Null(GameObject.Find("Peoples"));
        Assert.Null(GameObject.Find("Hunt"));
        Assert.Equal("0", Find<Text>("Total").text);
        Assert.True(level.storyBoard[0].activeInHierarchy);
        CloseObjective();
        Assert.False(Playing("PEOPLE SCREAM -- 02"));
        level.OnGameInfo();
        Assert.True(level.storyBoard[0].activeInHierarchy);
        Assert.False(level.storyBoard[1].activeSelf);
    }

    /// <summary>
    /// Both rows start at 100 life: a hurdle costs 10 in mode 1 (100 to 90) and 4 in free mode (100
    /// to 96), and the time slider shows the same value as life.
    /// </summary>
    [Theory]
    [InlineData(1, 90)]
    [InlineData(0, 96)]
    public void HurdlesDamageTheBull(int mode, int life)
    {
        var game = Hunt(mode, 1);
        CloseObjective();
        Hit(Find<Collider>("Hurdle"));
        Host.Frame();
        Assert.Equal(life, setValues.Instance.playerLife);
        Assert.Equal(life, game.timeSlider.value);
        Assert.True(Playing("BULL SCREAM"));
        // A collider on any other object, here one added to the dashboard, leaves life unchanged.
        Hit(game.dashBoard.AddComponent<Collider>());
        Assert.Equal(life, setValues.Instance.playerLife);
    }

    [Theory]
    [InlineData(1, "GameOver")]
    [InlineData(0, "GameOverFreeMode")]
    public void GameOverOpensTheLoseScreenOnce(int mode, string screen)
    {
        var game = Hunt(mode, 1);
        CloseObjective();
        Find<AudioSource>("GUN -- 01").Play();
        // Life at 0 opens the mode's own lose screen on the next frame, stops the gun and music,
        // and hides the dashboard and scope.
        setValues.Instance.playerLife = 0;
        Host.Frame();
        var lose = GameObject.Find(screen);
        Assert.NotNull(lose);
        Assert.False(Find<AudioSource>("GAME PLAY").enabled);
        Assert.False(Playing("GUN -- 01"));
        Assert.True(Playing("HUNT FAIL (1)"));
        Assert.False(game.dashBoard.activeSelf || game.scope.activeSelf);
        // Time runs for the first second after the loss and is frozen after it.
        Assert.Equal(1f, Time.timeScale);
        Host.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        // Once hidden, the lose screen stays hidden even though life is still 0, so it opens only
        // once.
        lose.SetActive(false);
        Host.Frame();
        Assert.False(lose.activeSelf);

        game.OnGameOverSpecific();
        Assert.True(game.gameoverDialogueSpecific.activeSelf);
    }

    [Fact]
    public void LevelCompleteAfterTheLastKill()
    {
        var game = Hunt(1, 1);
        CloseObjective();
        // Setting the counter to the threshold of 11 acts as the last kill.
        setValues.Instance.EnemiesCounter = 11;
        Host.Run(1f);
        // A 1 s pause is too short to freeze time (InGameButtons shows a pause freezes only after
        // more than 2 s), so the dialog is expected between 3.9 and 4.1 s after the last kill.
        game.OnGamePause();
        Host.Run(1f);
        game.OnGameResume();
        Host.Run(1.9f);
        Assert.False(game.levelCompleteDialog.activeSelf);
        Host.Run(0.2f);
        Assert.True(game.levelCompleteDialog.activeSelf);
        // Finishing level 1 unlocks level 2 and raises coins from 0 to 300.
        Assert.Equal(2, Preferences.Instance.LevelUnlock);
        Assert.Equal(300, Preferences.Instance.LevelCoins);
        Assert.True(Playing("HUNT COMPLETE (2)"));
        Assert.NotNull(GameObject.Find("Next"));
        // Time freezes roughly 2 s after the dialog appears, between 1.9 and 2.1 s later.
        Host.Run(1.9f);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.2f);
        Assert.Equal(0f, Time.timeScale);

        // Next level does not quit; after two frames the menu opens on the level selection.
        game.OnNextLevel();
        Host.Frame();
        Host.Frame();
        Assert.False(Application.quit);
        Assert.Equal("MainMenu", Host.scene);
        Assert.True(Find<MainMenuUI>("MainMenu").selectionScene.activeSelf);
    }

    [Theory]
    [InlineData(1, 1, 2000, 2, 2300, true)]
    [InlineData(2, 3, 2001, 3, 2001, true)]
    [InlineData(6, 6, 0, 6, 300, false)]
    public void UnlockFromTheHighestBelowSixAndCoinsUpTo2000(int played, int unlocked, int coins, int unlockAfter, int coinsAfter, bool next)
    {
        Hunt(1, 1);
        CloseObjective();
        Preferences.Instance.Level = played;
        Preferences.Instance.LevelUnlock = unlocked;
        Preferences.Instance.LevelCoins = coins;
        setValues.Instance.EnemiesCounter = 11;
        // 4.2 s is past the dialog time measured in LevelCompleteAfterTheLastKill.
        Host.Run(4.2f);
        Assert.Equal(unlockAfter, Preferences.Instance.LevelUnlock);
        Assert.Equal(coinsAfter, Preferences.Instance.LevelCoins);
        Assert.Equal(next, GameObject.Find("Next") != null);
    }

    [Fact]
    public void InGameButtons()
    {
        var game = Hunt(1, 1);
        CloseObjective();
        // Pausing swaps the dashboard for the pause dialog; time freezes only if the pause lasts
        // more than 2 s.
        game.OnGamePause();
        Assert.True(game.pauseDialog.activeSelf);
        Assert.False(game.dashBoard.activeSelf);
        Host.Run(1f);
        game.OnGameResume();
        Assert.False(game.pauseDialog.activeSelf);
        Assert.True(game.dashBoard.activeSelf);
        Host.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        game.OnGamePause();
        Host.Run(2.1f);
        Assert.Equal(0f, Time.timeScale);
        game.OnGameResume();
        Assert.Equal(1f, Time.timeScale);

        // The help handler sets time back to 1 even from frozen and re-enables the joystick.
        Time.timeScale = 0f;
        game.helpScreen();
        Assert.False(game.helpimge.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find<Image>("Joystick").enabled && Find<Image>("JoystickCover").enabled);

        game.normalCamera.SetActive(false);
        game.levelsCameraEnable();
        Assert.True(game.levelsCamera[0].activeSelf);
        game.levelsCameraDisable();
        Assert.False(game.levelsCamera[0].activeSelf);
        Assert.True(game.normalCamera.activeSelf);

        // Replay reloads GamePlay, so a new GameManager instance is found and must be looked up
        // again.
        game.OnGameReplay();
        Host.Frame();
        Assert.Equal("GamePlay", Host.scene);
        Assert.NotSame(game, Find<GameManager>("GameManager"));

        Find<GameManager>("GameManager").MainMenu();
        Host.Frame();
        Host.Frame();
        Assert.Equal("MainMenu", Host.scene);
        Assert.True(Find<MainMenuUI>("MainMenu").selectionScene.activeSelf);
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void BystanderFallsIdlesAndDies()
    {
        // The bystander loops idle at 0.2 speed and drops from above to y 0 within 2.5 s.
        Hunt(1, 1);
        CloseObjective();
        var bystander = GameObject.Find("Bystander");
        var animation = bystander.GetComponent<Animation>();
        Assert.True(animation.IsPlaying("idle"));
        Assert.Equal(0.2f, animation["idle"].speed);
        Assert.Equal(WrapMode.Loop, animation["idle"].wrapMode);
        Host.Run(0.5f);
        Assert.InRange(bystander.transform.position.y, 0.1f, 9.9f);
        Host.Run(2f);
        Assert.Equal(0f, bystander.transform.position.y);

        // DontShootMe shows the particle and plays death once at 0.2 speed; the object is removed
        // between 4.9 and 5.1 s later.
        bystander.SendMessage("DontShootMe");
        Assert.True(bystander.GetComponent<DontShoot>().particle.activeSelf);
        Assert.True(animation.IsPlaying("death"));
        Assert.Equal(0.2f, animation["death"].speed);
        Assert.Equal(WrapMode.Once, animation["death"].wrapMode);
        Host.Run(4.9f);
        Assert.NotNull(GameObject.Find("Bystander"));
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("Bystander"));
    }

    [Fact]
    public void PlayerMovesAlongItsOwnForwardAndSideways()
    {
        Hunt(1, 1);
        CloseObjective();
        var player = GameObject.Find("Player").transform;
        // A yaw of 90 turns forward to +x and right to -z, so one second of full input gives x 5
        // and z -2: a forward speed of 5 and a sideways speed of 2 per second.
        player.eulerAngles = new Vector3(0, 90, 0);
        Host.SetAxis("Vertical", 1f);
        Host.SetAxis("Horizontal", 1f);
        Host.Run(1f);
        Assert.Equal(5f, player.position.x, 3);
        Assert.Equal(-2f, player.position.z, 3);
    }
}
