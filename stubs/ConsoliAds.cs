// Plain stand-in for the ConsoliAds ads service: it records and logs what is asked and shows nothing.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    internal static ConsoliAds instance;
    public static ConsoliAds Instance { get { return instance ?? (instance = new ConsoliAds()); } }

    /// <summary>True while the banner is showing.</summary>
    public bool admobBanner;
    public readonly List<int> adsShown = new List<int>();
    public readonly List<string> screensLogged = new List<string>();

    public void ShowBanner() { admobBanner = true; Debug.Log("ConsoliAds: banner shown"); }
    public void HideBanner() { admobBanner = false; }
    public void ShowAd(int sceneIndex) { adsShown.Add(sceneIndex); Debug.Log("ConsoliAds: ad " + sceneIndex); }
    public void LogScreen(string name) { screensLogged.Add(name); Debug.Log("ConsoliAds: screen " + name); }
}
