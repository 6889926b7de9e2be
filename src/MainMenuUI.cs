/*
 * Runs the main menu screen. Start clears any pause, updates the persisted rate-prompt counter and
 * animates the tap prompt with iTween. When the player returns from gameplay, Start goes straight
 * to the level selection panel. UI buttons call the public handlers, which toggle the help, exit,
 * store and rating panels and play a shared click sound from the scene object "BUTTON (5)". Saved
 * data comes from Preferences and flags shared across scenes come from setValues, and other code
 * sets those flags before this scene loads. The removeads handler buys through Soomla, using the
 * goods array that SoomlaTest builds.
 */
using Soomla;
using Soomla.Store;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
    public Sprite levelBG;
    public Sprite menuBG;
    public GameObject HelpScreen;
    public GameObject exitDialog;
    public GameObject Mainmenu;
    public GameObject MainmenuControls;
    public GameObject menu;
    public Text totalCash;
    public GameObject rateus;
    public GameObject selectionScene;
    public GameObject StorePopUp;
    public GameObject mainCamera;
    /// <summary>
    /// Buttons pulsed by btnActions, indexed by count.
    /// </summary>
    public GameObject[] btns;
    /// <summary>
    /// btnActions increments this before using it, so its first run pulses btns[1].
    /// </summary>
    int count = 0;

    // Use this for initialization
    void Start()
    {
        exitDialog.SetActive(false);
        HelpScreen.SetActive(false);
        // Time.timeScale and AudioListener.pause are global and survive scene loads, so a pause
        // left by another screen is undone here.
        Time.timeScale = 1;
        AudioListener.pause = false;
        // Each setter write saves to PlayerPrefs at once. The counter rises by two per visit, and
        // the prompt shows when the middle value is a multiple of 3. For example, a stored 2
        // becomes 3 (shown) and then 4; the next visit goes 5 (hidden) to 6, then 7 to 8, then 9
        // (shown).
        Preferences.Instance.RateUs++;

        if (Preferences.Instance.RateUs % 3 == 0)
        {
            rateus.SetActive(true);
        }
        else {
            rateus.SetActive(false);
        }

        Preferences.Instance.RateUs++;

        // Moves the object named TaponAnything to y=59 over 6 seconds, then iTween calls
        // enableBtns on this object by name. Find only sees active objects, so the prompt must be
        // active here.
        iTween.MoveTo(GameObject.Find("TaponAnything"), iTween.Hash("y", 59f, "easeType", iTween.EaseType.easeInBack, "time", 6f, "onComplete", "enableBtns", "oncompletetarget", this.gameObject));
        
        // Flags left in setValues decide whether to skip the menu. isComeFromNextLevel is cleared
        // here so it acts only once.
        if (setValues.Instance.isComeFromGameplay == true)
        {
            if (setValues.Instance.isComeFromNextLevel == true)
            {
                setValues.Instance.isComeFromNextLevel = false;
                menu.SetActive(false);
                selectionScene.SetActive(true);
            }
            else
            {
                // A plain return from gameplay also hides the menu controls, which the next-level
                // path leaves as they are.
                menu.SetActive(false);
                Debug.Log("inside main");
                MainmenuControls.SetActive(false);
                selectionScene.SetActive(true);
            }
        }


        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowBanner();
            ConsoliAds.Instance.ShowAd(0);
        }

        ConsoliAds.Instance.LogScreen("Main Menu");

    }

    void enableBtns() {
    }

    // Update is called once per frame
    void Update()
    {
        // Unity maps the Android back button to Escape, so back opens the exit confirmation
        // instead of quitting.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads") == false)
        {
            ConsoliAds.Instance.HideBanner();
        }
    }
    public void Splash()
    {
        // Find returns only active objects, so this works only while Menu is still shown.
        GameObject.Find("Menu").SetActive(false);
        Debug.Log("inside play btn");
        selectionScene.SetActive(true);
    }

    public void Playgame()
    {
       
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(1);
        }
        Debug.Log("inside play btn");
        // Clearing this flag stops the next menu Start from jumping to level selection unless
        // gameplay sets it again.
        setValues.Instance.isComeFromGameplay = false;
        MainmenuControls.SetActive(false);
        selectionScene.SetActive(true);
        // Every handler looks up the click sound by this object name on each call, so renaming the
        // object in the scene affects all of them.
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();


    }
    public void MoreFun()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }

    public void RateUs()
    {

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bull.simulator");
    }

    public void Help()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        HelpScreen.SetActive(true);
    }
    public void CloseHelp()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        HelpScreen.SetActive(false);
    }
    public void Exit()
    {
        exitDialog.SetActive(true);
    }
    public void CloseLevelSelection()
    {
        GameObject.Find("MainMenu").GetComponent<Image>().sprite = menuBG;
      
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(0);
        }
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
    }
    public void NoExit()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        exitDialog.SetActive(false);
    }

    public void YesExit()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        Application.Quit();
    }

    public void RateUsNow()
    {
        rateus.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bull.simulator");

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();

    }
    public void RateUsLater()
    {
        Debug.Log("inside rateus");
        rateus.SetActive(false);

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
    }
    public void RateUsLaterrrr()
    {
        Debug.Log("inside rateus");
        rateus.SetActive(false);

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Send mail feedback from app
    /// </summary>
    public void RateUsNo()
    {
        rateus.SetActive(false);
        // Opens the device mail client with a fixed recipient and subject and an empty body.
        string strRecepientEmail = "support@studio.example";

        string strSubject = MyEscapeURL("Feeback");
        string strBody = MyEscapeURL("");
        Application.OpenURL("mailto:" + strRecepientEmail + "?subject=" + strSubject + "&body=" + strBody);
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// EscapeURL turns spaces into '+', which a mailto link would show literally, so they are
    /// rewritten to %20.
    /// </summary>
    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

 
    public void showStoreDialogue()
    {
        setValues.Instance.Sceneno = 1;

        StorePopUp.SetActive(true);

        // Rocks the ShotGun object back and forth between its current angle and y=36.96 every 3
        // seconds, looping until stopped.
        iTween.RotateTo(GameObject.Find("ShotGun"), iTween.Hash("y", 36.96f, "easeType", iTween.EaseType.linear, "time", 3f, "loopType", "pingPong", "onComplete", "", "oncompletetarget", this.gameObject));
        MainmenuControls.SetActive(false);
        // Both stay disabled after this call; this method does not turn them back on.
        mainCamera.SetActive(false);

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();

    }


    IEnumerator btnActions() {

        count++;

        yield return new WaitForSeconds(0.4f);

        iTween.ScaleTo(btns[count], iTween.Hash("x", 1.02, "y", 1.02f, "loopType", "pingPong", "easeType", iTween.EaseType.easeInBounce, "time", 0.8f, "onComplete", "", "oncompletetarget", this.gameObject));

    }

    public void removeads() {

        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        // Buys the first Soomla good, built from the first purchase ID; SoomlaFoo must have
        // initialized the store already.
        StoreInventory.BuyItem(SoomlaTest.goods[0].ItemId);

    }
}
