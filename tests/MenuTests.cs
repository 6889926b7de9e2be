/*
 * Loads the main menu scene and drives its buttons, level selection, store and purchase handlers,
 * checking dialogs, saved preferences, opened URLs and the ad calls recorded by the ad class. Most
 * tests start with Host.Load(0) followed by one frame so start-up code has run, or use
 * OpenSelection to reach the level selection. Timed effects such as the loading bullets and the
 * turning gun are checked by running fixed spans of time. Menu animations are sampled frame by
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpens()
    {
        // Frozen time and paused audio are set before loading, so the menu is shown to restore
        // both.
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Host.Load(0);
        Host.Frame();
        var ui = Find<MainMenuUI>("MainMenu");
        Assert.False(ui.HelpScreen.activeSelf);
        Assert.False(ui.exitDialog.activeSelf);
        Assert.False(ui.rateus.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(ui.menu.activeSelf);
        Assert.False(ui.selectionScene.activeSelf);
        // A first start logs one screen, named "Main Menu", and shows no ad.
        Assert.Equal(new[] { "Main Menu" }, ConsoliAds.Instance.screensLogged);
        Assert.Empty(ConsoliAds.Instance.adsShown);

        Host.Run(6.5f);
        // After 6.5 s the tap prompt has settled at y 59, and the log must not mention enableBtns.
        Assert.Equal(59f, GameObject.Find("TaponAnything").transform.position.y, 3);
        Assert.DoesNotContain("enableBtns", log.ToString());

        // With the remove-ads flag saved, the next start is expected to turn on the banner flag
        // and record ad 0.
        PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        Host.Load(0);
        Host.Frame();
        Assert.True(ConsoliAds.Instance.admobBanner);
        Assert.Equal(new[] { 0 }, ConsoliAds.Instance.adsShown);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ComingBackFromGameplayOpensLevelSelection(bool nextLevel)
    {
        // Returning from gameplay skips the menu for the level selection; its controls show only
        // when coming from the next level, and that flag is always cleared.
        setValues.Instance.isComeFromGameplay = true;
        setValues.Instance.isComeFromNextLevel = nextLevel;
        Host.Load(0);
        Host.Frame();
        var ui = Find<MainMenuUI>("MainMenu");
        Assert.False(ui.menu.activeSelf);
        Assert.True(ui.selectionScene.activeSelf);
        Assert.Equal(nextLevel, ui.MainmenuControls.activeSelf);
        Assert.False(setValues.Instance.isComeFromNextLevel);
    }

    [Fact]
    public void RateUsPromptOnTheSecondStartThenEveryThird()
    {
        // Each load counts as one start; of five starts, the prompt is open only on the 2nd and
        // the 5th.
        var shown = new List<bool>();
        for (int start = 0; start < 5; start++)
        {
            Host.Load(0);
            Host.Frame();
            shown.Add(Find<MainMenuUI>("MainMenu").rateus.activeSelf);
        }
        Assert.Equal(new[] { false, true, false, false, true }, shown);
    }

    [Fact]
    public void MenuButtons()
    {
        Host.Load(0);
        Host.Frame();
        var ui = Find<MainMenuUI>("MainMenu");
        var sound = Find<AudioSource>("BUTTON (5)");
        // Stops the button sound, runs the handler, then asserts the sound is playing again, so
        // every handler passed in must play it.
        Action<Action> click = press => { sound.Stop(); press(); Assert.True(sound.isPlaying); };

        click(ui.Help);
        Assert.True(ui.HelpScreen.activeSelf);
        click(ui.CloseHelp);
        Assert.False(ui.HelpScreen.activeSelf);
        // Escape opens the exit dialog on the next frame; No closes it and Yes quits.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(ui.exitDialog.activeSelf);
        click(ui.NoExit);
        Assert.False(ui.exitDialog.activeSelf);
        click(ui.YesExit);
        Assert.True(Application.quit);

        click(ui.MoreFun);
        click(ui.RateUs);
        // Each answer must close the prompt, so it is reopened before each one.
        foreach (var answer in new Action[] { ui.RateUsNow, ui.RateUsLater, ui.RateUsLaterrrr, ui.RateUsNo })
        {
            ui.rateus.SetActive(true);
            click(answer);
            Assert.False(ui.rateus.activeSelf);
        }
        // Six handlers ran in total, and exactly four URLs were opened: three https links and then
        // a mail link.
        Assert.Equal(4, Application.openedURLs.Count);
        Assert.All(Application.openedURLs.Take(3), url => Assert.StartsWith("https://", url));
        Assert.Equal("mailto:support@studio.example?subject=Feeback&body=", Application.openedURLs[3]);

        click(ui.CloseLevelSelection);
        // Closing the level selection puts the menu background sprite back.
        Assert.Same(ui.menuBG, Find<Image>("MainMenu").sprite);

        // Splash hides Menu and shows the selection. Playgame then shows it without the menu
        // controls and clears the came-from-gameplay flag.
        ui.Splash();
        Assert.Null(GameObject.Find("Menu"));
        Assert.True(ui.selectionScene.activeSelf);
        ui.selectionScene.SetActive(false);
        setValues.Instance.isComeFromGameplay = true;
        click(ui.Playgame);
        Assert.True(ui.selectionScene.activeSelf);
        Assert.False(ui.MainmenuControls.activeSelf);
        Assert.False(setValues.Instance.isComeFromGameplay);
    }

    [Fact]
    public void StoreScreens()
    {
        var selection = OpenSelection();
        var ui = Find<MainMenuUI>("MainMenu");
        ui.MainmenuControls.SetActive(true);
        // The main menu's store sets Sceneno to 1 and hides the controls and main camera while the
        // store is up.
        ui.showStoreDialogue();
        Assert.Equal(1, setValues.Instance.Sceneno);
        Assert.True(ui.StorePopUp.activeSelf);
        Assert.False(ui.MainmenuControls.activeSelf);
        Assert.False(ui.mainCamera.activeSelf);
        var gun = GameObject.Find("ShotGun").transform;
        // The shotgun turns to about 36.96 degrees of yaw by 3.1 s and is back near 0 by 6.1 s.
        Host.Run(3.1f);
        Assert.Equal(36.96f, gun.eulerAngles.y, 1);
        Host.Run(3f);
        Assert.Equal(0f, gun.eulerAngles.y, 1);

        // The selection's own store hides the menu's pop-up and the selection, and shows its
        // dialogue instead.
        selection.showStoreDialogue();
        Assert.False(ui.StorePopUp.activeSelf);
        Assert.True(selection.storeDialgue.activeSelf);
        Assert.False(selection.gameObject.activeSelf);
    }

    [Fact]
    public void RemoveAdsPurchase()
    {
        Host.Load(0);
        Host.Frame();
        var ui = Find<MainMenuUI>("MainMenu");
        // A purchase that is not paid is logged as started and then as an error, and the flag
        // stays off.
        ui.removeads();
        Assert.Contains("OnMarketPurchaseStarted: remove_ads", log.ToString());
        Assert.Contains("OnUnexpectedErrorInStore", log.ToString());
        Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));

        // With a banner shown, a paid purchase saves the flag and hides the banner.
        ConsoliAds.Instance.ShowBanner();
        SoomlaStore.PayNextPurchase();
        ui.removeads();
        Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
        Assert.False(ConsoliAds.Instance.admobBanner);

        // A second paid purchase with the flag already saved leaves the banner showing.
        ConsoliAds.Instance.ShowBanner();
        SoomlaStore.PayNextPurchase();
        ui.removeads();
        Assert.True(ConsoliAds.Instance.admobBanner);
    }

    [Fact]
    public void PurchaseIdsAreClassedWithTheirPrices()
    {
        // The constructor fills the static goods list in the order the ids are given.
        new SoomlaTest(new[] { "remove_ads", "Legendary_Animal", "buy_Morocco", "other", "remove_ads_buy_Morocco" });
        var goods = SoomlaTest.goods;
        // The expected classes and prices, per id: remove_ads and remove_ads_buy_Morocco are
        // lifetime goods at 7.99, Legendary_Animal and buy_Morocco are single-use at 0.80, and
        // other falls back to single-use at 0.99.
        Assert.Equal(new[] { typeof(LifetimeVG), typeof(SingleUseVG), typeof(SingleUseVG), typeof(SingleUseVG), typeof(LifetimeVG) },
            goods.Select(g => g.GetType()));
        Assert.Equal(new[] { 7.99, 0.80, 0.80, 0.99, 7.99 }, goods.Select(g => g.PurchaseType.MarketItem.Price));
        Assert.Equal("buy_Morocco", goods[2].ItemId);
    }

    [Fact]
    public void ModeSelection()
    {
        var selection = OpenSelection();
        // Mode 0 is free and sets level 1; modes 1 and 2 are not free and set level 2. Each shows
        // its own entry in levelModes.
        foreach (var (mode, free, level) in new[] { (0, true, 1), (1, false, 2), (2, false, 2) })
        {
            selection.modeSelection(mode);
            Assert.True(selection.levelModes[mode].activeSelf);
            Assert.Equal(free, setValues.Instance.isFreeMode);
            Assert.Equal(level, Preferences.Instance.Level);
        }
        // Mode 3 starts GamePlay on the next frame.
        selection.modeSelection(3);
        Host.Frame();
        Assert.Equal("GamePlay", Host.scene);
    }

    [Fact]
    public void PagesArrowsAndLocks()
    {
        // With 3 levels unlocked, levels 0 to 2 are open and 3 to 5 are locked.
        Preferences.Instance.LevelUnlock = 3;
        var selection = OpenSelection();
        Func<string, float> alpha = arrow => Find<Image>(arrow).color.a;
        for (int page = 1; page <= 6; page++)
        {
            // Six presses stop count at 5, the last page, where the forward arrow fades to alpha 0
            // and only levels[5] is active.
            selection.ForwardNavigation();
            Assert.Equal(Math.Min(page, 5), selection.count);
            Assert.Equal(1f, alpha("BackNav"));
        }
        Assert.Equal(0f, alpha("ForwardNav"));
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => selection.levels[i].activeSelf));
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(i >= 3, selection.levels[i].transform.FindChild("lock").GetComponent<Image>().enabled);
            Assert.Equal(i < 3, selection.levels[i].GetComponent<Button>().enabled);
        }
        // Six back presses stop count at 0, fading the back arrow and showing levels[0].
        for (int page = 4; page >= -1; page--)
        {
            selection.BackNavigation();
            Assert.Equal(Math.Max(page, 0), selection.count);
            Assert.Equal(1f, alpha("ForwardNav"));
        }
        Assert.Equal(0f, alpha("BackNav"));
        Assert.True(selection.levels[0].activeSelf);

        selection.BackMainMenu();
        Assert.False(selection.gameObject.activeSelf);
        Assert.True(selection.menu.activeSelf);
    }

    [Fact]
    public void StartingALevel()
    {
        var selection = OpenSelection();
        selection.ForwardNavigation();
        // One forward step then pressing the level sets Level to 2 and shows the wait panel.
        selection.LevelPresBtn();
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.True(selection.pleaseWait.activeSelf);
        Func<int> shown = () => selection.bullets.Count(b => b.activeSelf);
        var counts = new List<int>();
        // Each 0.4 s adds one bullet up to 4, then the row empties and starts again. The scene
        // changes to GamePlay between 2.9 and 3.0 s.
        for (int step = 0; step < 7; step++)
        {
            Host.Run(0.4f);
            counts.Add(shown());
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 0, 1, 2 }, counts);
        Host.Run(0.1f);
        Assert.Equal("MainMenu", Host.scene);
        Host.Run(0.1f);
        Assert.Equal("GamePlay", Host.scene);
    }

    [Fact]
    public void MenuAnimalsAndEffects()
    {
        Host.Load(0);
        var deer = GameObject.Find("Deer").GetComponent<Animation>();
        var stag = GameObject.Find("Stag").transform;
        var runner = stag.GetComponent<mainmenuDeers>();
        var pulse = GameObject.Find("PlayButton").transform;
        var clips = new List<string>();
        var scales = new List<float>();
        Transform target = null;
        float distance = 0f;
        // Over 300 frames, the deer's clips are recorded in order and the button's x scale is
        // sampled every 20 frames, while its y scale must stay 1 and the stag must stay on y 0.
        for (int frame = 1; frame <= 300; frame++)
        {
            Host.Frame();
            var playing = new[] { "Fight Idle", "Run", "Eating", "Hit Right" }.FirstOrDefault(deer.IsPlaying);
            if (playing != null && playing != clips.LastOrDefault()) clips.Add(playing);
            if (frame % 20 == 1 && frame > 1) scales.Add((float)Math.Round(pulse.localScale.x, 1));
            Assert.Equal(1f, pulse.localScale.y);
            // At frames 21 and 25 exactly one path point is shown; it is the same point at both
            // frames, and the flat distance to it has shrunk, so the stag runs toward it.
            if (frame == 21 || frame == 25)
            {
                var shown = runner.aiPathObject.Where(p => p.gameObject.activeSelf).ToArray();
                Assert.Single(shown);
                var d = shown[0].position - stag.position;
                if (frame == 25)
                {
                    Assert.Same(target, shown[0]);
                    Assert.True(Math.Sqrt(d.x * d.x + d.z * d.z) < distance);
                }
                target = shown[0];
                distance = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            }
            Assert.Equal(0f, stag.position.y);
        }
        Assert.Equal(new[] { "Fight Idle", "Run", "Eating", "Hit Right", "Fight Idle" }, clips.Take(5));
        // The pulse alternates between 1.2 and 1 at each 20-frame sample.
        Assert.Equal(new[] { 1.2f, 1f, 1.2f, 1f }, scales.Take(4));
    }
}
