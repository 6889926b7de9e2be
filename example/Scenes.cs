// The host's part, as Unity would do it from the project's scenes: builds MainMenu (build index 0) and
// GamePlay (1) from the real src/ classes, only the objects that the scripts find by name or hold in
// their fields, in the order Unity runs them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the two scenes. Each one runs inside Host.Load while Host.loading is true, so no
/// Awake runs until the whole scene exists. Objects and behaviours are listed in the order they are
/// created, which is the order Find searches and the order the host calls Awake, Start and Update.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Register stores each builder under both its index and its name, so Host.Load(0),
    /// Application.LoadLevel(1) and Application.LoadLevel("GamePlay") each reach the matching
    /// builder.
    /// </summary>
    public static void Register()
    {
        Host.Register(0, "MainMenu", MainMenu);
        Host.Register(1, "GamePlay", GamePlay);
    }

    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy already counts the parent. An
    /// object made inactive, or placed under an inactive parent, stays invisible to GameObject.Find
    /// until it and every parent above it are active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Names are numbered from 1, so Many("Bullet", 4, p) gives Bullet1 to Bullet4. Unlike Make,
    /// these objects start inactive unless active is passed.
    /// </summary>
    static GameObject[] Many(string name, int count, GameObject parent, bool active = false)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + i, parent, active)).ToArray();
    }

    /// <summary>
    /// Returns the new component, not its object; callers use .gameObject where they need the
    /// object.
    /// </summary>
    static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Each name becomes one animation state. Animation.Play on any other name logs and returns
    /// false, and Clips with no names gives an Animation with no states.
    /// </summary>
    static void Clips(GameObject o, params string[] names)
    {
        var animation = o.AddComponent<Animation>();
        foreach (var n in names) animation.AddClip(new AnimationClip { name = n }, n);
    }

    static void MainMenu()
    {
        var background = Make("MainMenu");
        background.AddComponent<Image>();
        var ui = background.AddComponent<MainMenuUI>();
        ui.Mainmenu = background;
        ui.menuBG = new Sprite { name = "menuBG" };
        ui.levelBG = new Sprite { name = "levelBG" };
        ui.menu = Make("Menu");
        ui.MainmenuControls = Make("MainmenuControls", ui.menu);
        Make("TaponAnything", ui.menu).transform.position = new Vector3(0, -200, 0);
        ui.HelpScreen = Make("HelpScreen");
        ui.exitDialog = Make("ExitDialog");
        ui.rateus = Make("RateUs", null, false);
        ui.StorePopUp = Make("StorePopUp", null, false);
        Make("ShotGun", ui.StorePopUp);
        ui.mainCamera = Make("Main Camera");
        With<AudioSource>("BUTTON (5)");

        // LevelSelection starts inactive, so every object below it (the modes, PleaseWait and the
        // Level pages) stays hidden from Find, whatever its own state, until LevelSelection is
        // activated.
        var selection = ui.selectionScene = Make("LevelSelection", null, false);
        var levels = selection.AddComponent<LevelSelection>();
        levels.menu = ui.menu;
        levels.storePopUp = ui.StorePopUp;
        levels.storeDialgue = Make("StoreDialgue", null, false);
        levels.levelSelection = selection;
        // The array keeps this order, so index 0 is FreeMode, 1 is HuntMode and 2 is
        // ChallengeMode.
        levels.levelModes = new[] { "FreeMode", "HuntMode", "ChallengeMode" }.Select(n => Make(n, selection, false)).ToArray();
        levels.pleaseWait = Make("PleaseWait", selection, false);
        levels.bullets = Many("Bullet", 4, levels.pleaseWait);
        levels.levels = Many("Level", 6, selection);
        // Each page from Level1 to Level6 adds its Button to selectionButtons in page order and
        // gets a lock Image child; only Level1 is left active.
        foreach (var page in levels.levels)
        {
            levels.selectionButtons.Add(page.AddComponent<Button>());
            With<Image>("lock", page);
            page.SetActive(page == levels.levels[0]);
        }
        With<Image>("ForwardNav", selection);
        // BackNav starts with alpha 0, while ForwardNav keeps the Image default of opaque white.
        With<Image>("BackNav", selection).color = new Color(1, 1, 1, 0);

        With<SoomlaFoo>("Store").purchaseIDs = new[] { "remove_ads", "Legendary_Animal", "buy_Morocco", "no_ads_test" };
        var deer = Make("Deer");
        Clips(deer, "Fight Idle", "Run", "Eating", "Hit Right");
        deer.AddComponent<DeerMenu>();
        var stag = Make("Stag");
        Clips(stag);
        stag.AddComponent<CharacterController>();
        var runner = stag.AddComponent<mainmenuDeers>();
        // One shared AnimationClip fills all six clip fields. The stag's Animation has no states,
        // since Clips was given no names.
        runner.walkClip = runner.runClip = runner.deathClip = runner.idleClip = runner.eatingClip = runner.attackingClip = new AnimationClip();
        runner.aiPathObject = Many("Waypoint", 3, null, true).Select(w => w.transform).ToArray();
        // The waypoints are root objects at z 60 with x = 40 * i - 40, which gives -40, 0 and 40.
        for (int i = 0; i < 3; i++) runner.aiPathObject[i].position = new Vector3(40 * i - 40, 0, 60);
        var pulse = With<ScaleEffect>("PlayButton");
        pulse.axis = "x";
        pulse.scaleVal = 1.2f;
    }

    /// <summary>
    /// The three managers are made first, so their Awake, Start and Update run ahead of every other
    /// behaviour in the scene.
    /// </summary>
    static void GamePlay()
    {
        var game = With<GameManager>("GameManager");
        var level = With<LevelManager>("LevelManager");
        var enemies = With<TotalEnemies>("TotalEnemies");
        foreach (var sound in new[] { "GAME PLAY", "GUN -- 01", "HUNT FAIL (1)", "HUNT COMPLETE (2)", "BUTTON (5)", "PEOPLE SCREAM -- 02", "DEER RUNNING", "BULL SCREAM" })
            With<AudioSource>(sound);
        // Only the AudioSource is disabled; the object stays active, so Find still returns it.
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = false;
        game.dashBoard = Make("Dashboard");
        // HealthBar is a child of Dashboard, so Find sees it only while Dashboard is active. Its
        // Slider clamps value to the range 0 to maxValue, which is 1 by default.
        game.timeSlider = With<Slider>("HealthBar", game.dashBoard);
        game.remain = With<Text>("Remain", game.dashBoard);
        game.scope = Make("Scope");
        // The dialogs start inactive. Program's loop ends once GameOver becomes active and Find
        // returns it.
        game.pauseDialog = Make("PauseDialog", null, false);
        game.helpimge = Make("HelpImage");
        game.levelCompleteDialog = Make("LevelComplete", null, false);
        Make("Next", game.levelCompleteDialog);
        game.gameOverDialog = Make("GameOver", null, false);
        game.gameoverDialogueSpecific = Make("GameOverSpecific", null, false);
        game.gameoverDialogueFreeMode = Make("GameOverFreeMode", null, false);
        Image stick = With<Image>("Joystick"), cover = With<Image>("JoystickCover");
        // The Image components are disabled, but their objects stay active. GameManager and
        // LevelManager hold the same two objects.
        stick.enabled = cover.enabled = false;
        game.joystick = level.joystick = stick.gameObject;
        game.joystickCover = level.joystickCover = cover.gameObject;
        game.levelsCamera = Many("LevelCamera", 6, null);
        game.normalCamera = Make("Main Camera");
        game.miniMap = level.minimap = Make("MiniMap");

        // Objective starts inactive, with StoryBoard1 to StoryBoard6 under it, which are also
        // inactive.
        level.levels = Make("Objective", null, false);
        level.storyBoard = Many("StoryBoard", 6, level.levels);
        // LevelArea1 to LevelArea6 and StartPos1 to StartPos6 are inactive root objects. Index i
        // in both the list and the array holds LevelArea(i+1) and StartPos(i+1).
        level.Levels = Many("LevelArea", 6, null).ToList();
        level.Pos = Many("StartPos", 6, null);
        level.pinchZOOM = Make("PinchZoom");
        level.Player = With<moveController>("Player").gameObject;
        level.Player.GetComponent<moveController>().speed = new Vector3(0, 2, 5);

        enemies.Peoples = Make("Peoples");
        enemies.total = With<Text>("Total");
        Make("Hunt");

        // Program sends OnTriggerEnter to Bull with Hurdle's Collider, and SendMessage then calls
        // the one-parameter OnTriggerEnter of each behaviour on Bull.
        With<bullLife>("Bull");
        var hurdle = Make("Hurdle");
        // CompareTag matches the tag by exact string.
        hurdle.tag = "hurdles";
        hurdle.AddComponent<Collider>();
        var bystander = Make("Bystander");
        // At y 10 the bystander's CharacterController is not grounded. Move never takes it below y
        // 0, and isGrounded becomes true at that point.
        bystander.transform.position = new Vector3(10, 10, 10);
        Clips(bystander);
        bystander.AddComponent<CharacterController>();
        var dontShoot = bystander.AddComponent<DontShoot>();
        dontShoot.walkClip = dontShoot.runClip = dontShoot.deathClip = dontShoot.idleClip = new AnimationClip();
        // BloodParticle starts inactive under the bystander.
        dontShoot.particle = Make("BloodParticle", bystander, false);
    }
}
