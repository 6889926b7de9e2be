using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuOpens()
    {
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
        Assert.Equal(new[] { "Main Menu" }, ConsoliAds.Instance.screensLogged);
        Assert.Empty(ConsoliAds.Instance.adsShown);

        Host.Run(6.5f);
        Assert.Equal(59f, GameObject.Find("TaponAnything").transform.position.y, 3);
        Assert.DoesNotContain("enableBtns", log.ToString());

        PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        Host.Load(0);
        Host.Frame();
        Assert.True(ConsoliAds.Instance.admobBanner);
        Assert.Equal(new[] { 0 }, ConsoliAds.Instance.adsShown);
    }
}
