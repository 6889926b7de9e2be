/*
 * Checks that progress saved through Preferences and PlayerPrefsX survives a new run and that
 * Reset puts every value and the remove-ads flag back to its start value. Also checks GetBool's
 * default.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
    [Fact]
    public void ProgressIsKeptAcrossRunsUntilReset()
    {
        PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        var p = Preferences.Instance;
        p.Level = 4;
        p.Score = 70;
        p.RateUs = 5;
        p.LevelUnlock = 3;
        p.LevelCoins = 600;
        p.UnlockLevel = 2;
        // NewRun clears the singletons, so the values must be read back from saved prefs.
        NewRun();
        p = Preferences.Instance;
        Assert.Equal(new[] { 4, 70, 5, 3, 600, 2 }, new[] { p.Level, p.Score, p.RateUs, p.LevelUnlock, p.LevelCoins, p.UnlockLevel });
        Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));

        p.Reset();
        NewRun();
        p = Preferences.Instance;
        // Reset restores Level 1, LevelUnlock 1 and UnlockLevel 1, and zeroes the rest.
        Assert.Equal(new[] { 1, 0, 0, 1, 0, 1 }, new[] { p.Level, p.Score, p.RateUs, p.LevelUnlock, p.LevelCoins, p.UnlockLevel });
        Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
    }

    [Fact]
    public void GetBoolDefaultsOnlyForAMissingKey()
    {
        PlayerPrefs.SetInt("two", 2);
        PlayerPrefsX.SetBool("on", true);
        PlayerPrefsX.SetBool("off", false);
        // Only the missing key yields the default; a stored 2 reads false.
        Assert.True(PlayerPrefsX.GetBool("missing", true));
        Assert.False(PlayerPrefsX.GetBool("two", true));
        Assert.True(PlayerPrefsX.GetBool("on", false));
        Assert.False(PlayerPrefsX.GetBool("off", true));
    }
}
