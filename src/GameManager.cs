/*
 * Runs a level's HUD and end states. Each frame the shared player life is copied into the slider
 * and the shared enemy counter into the remain text. When the counter equals the threshold, the
 * level-complete sequence starts; when life falls to 0.1 or below, the free-mode or normal
 * game-over dialog opens. Pause, game over and level complete hide the joystick and dashboard,
 * then set Time.timeScale to 0 after a short delay through a coroutine. Start, OnGameResume and
 * helpScreen set it back to 1. Unlocked levels and coins are written to the Preferences singleton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

    public Animator anim;
	public GameObject dashBoard;
	public GameObject scope;
	public GameObject pauseDialog;
	public GameObject helpimge;
	public GameObject levelCompleteDialog;
	public GameObject gameOverDialog;
    public GameObject gameoverDialogueSpecific;
    public GameObject gameoverDialogueFreeMode;
    public GameObject Mainmenu;
    public GameObject Selection;
    public Slider timeSlider;
	/// <summary>
	/// Set by each game-over method, so Update does not call them again on later frames while life
	/// stays at or below 0.1.
	/// </summary>
	private bool flagGameOver;
	/// <summary>
	/// This is only set after OnLevelComplete's 4-second wait. During that wait, OnLevelComplete's
	/// immediate reset of EnemiesThreshold to 0 is what stops Update from starting the sequence
	/// again.
	/// </summary>
	private bool flagLevelComplete;
	[HideInInspector]
	public GameObject[] allPeoples;
    public int count;
    public Text total;
    public Text remain;
    public GameObject hideRect;
	public GameObject joystick, joystickCover;
    public GameObject[] levelsCamera;
    public GameObject normalCamera;
    private bool isClicked;
    private bool isCoinInc;
    private bool isSoundPlayed;
    public GameObject miniMap;

	/// <summary>
	/// Resets per-scene state: life starts at 100 and also becomes the slider's maximum, so the bar
	/// begins full. Time and audio are unpaused, and the shared flag records that gameplay was
	/// entered.
	/// </summary>
	void Start () {
        isSoundPlayed = false;
        setValues.Instance.isComeFromGameplay = true;
		isCoinInc = false;
        count = 0;
		time = 1f;
		dashBoard.SetActive (true);
		Time.timeScale = 1f;
		AudioListener.pause = false;
		setValues.Instance.playerLife = 100;
		timeSlider.maxValue = setValues.Instance.playerLife;
        
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = true;
	}

	private float time = 1.0f;

    void Update()
	{
        timeSlider.value = setValues.Instance.playerLife;
        Debug.Log("timeslider value" + timeSlider.value);
        remain.text = count.ToString();
        Debug.Log("level complete 1");
        Debug.Log("setValues.Instance.EnemiesCounter" + setValues.Instance.EnemiesCounter);
        Debug.Log("setValues.Instance.EnemiesThreshold" + setValues.Instance.EnemiesThreshold);
        remain.text = setValues.Instance.EnemiesCounter.ToString();
       
		// Uses equality, so the check fires only when the counter lands exactly on the threshold.
		if (setValues.Instance.EnemiesThreshold == setValues.Instance.EnemiesCounter && !flagLevelComplete)
		{
            Debug.Log("level complete 1");
            StartCoroutine(OnLevelComplete(4.0f));
		}
        if (setValues.Instance.playerLife <= 0.1f && !flagGameOver)
        {
            if (setValues.Instance.isFreeMode)
            {
                OnGameOverFreeMode();
            }
            else
            {
                OnGameOver();
            }
        }

        
        // Checked every frame, so a banner is hidden again whenever the banner flag is set.
        if (ConsoliAds.Instance.admobBanner)
        {
            ConsoliAds.Instance.HideBanner();
        }
    
	}

	public void OnGamePause()
	{
		if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
		{
			ConsoliAds.Instance.ShowAd(2);
		}
		joystick.GetComponent<Image>().enabled = false;
		joystickCover.GetComponent<Image>().enabled = false;

        pauseDialog.SetActive(true);
        // Moves the minimap to x = -540; resuming, closing help and closing the objective put it
        // back at x = 0.
        miniMap.transform.position = new Vector3(-540, miniMap.transform.position.y, miniMap.transform.position.z);
		dashBoard.SetActive (false);
		// Started by name because OnGameResume stops it with StopCoroutine(string), which only
		// finds coroutines started that way. Play runs on for 2 seconds before the freeze.
		StartCoroutine ("OnLateGamePause", 2);
	}

    /// <summary>
    /// The three game-over methods run the same steps and differ only in which dialog they
    /// activate. Each stops the music and gun sound, plays the fail sound, sets flagGameOver and
    /// freezes time 1 second later.
    /// </summary>
    public void OnGameOver()
    {
        setValues.Instance.isDoneShot = true;
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("GUN -- 01").GetComponent<AudioSource>().Stop();
        GameObject.Find("HUNT FAIL (1)").GetComponent<AudioSource>().Play();
        joystick.GetComponent<Image>().enabled = false;
        joystickCover.GetComponent<Image>().enabled = false;

        flagGameOver = true;
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(3);
        }


        dashBoard.SetActive(false);
        scope.SetActive(false);
        gameOverDialog.SetActive(true);

        // Started directly, not by name, so OnGameResume's StopCoroutine("OnLateGamePause") cannot
        // cancel this freeze.
        StartCoroutine(OnLateGamePause(1));
    }

    public void OnGameOverFreeMode()
    {
        setValues.Instance.isDoneShot = true;
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("GUN -- 01").GetComponent<AudioSource>().Stop();
        GameObject.Find("HUNT FAIL (1)").GetComponent<AudioSource>().Play();
        joystick.GetComponent<Image>().enabled = false;
        joystickCover.GetComponent<Image>().enabled = false;

        flagGameOver = true;
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(3);
        }


        dashBoard.SetActive(false);
        scope.SetActive(false);
        gameoverDialogueFreeMode.SetActive(true);

        StartCoroutine(OnLateGamePause(1));
    }

    public void OnGameOverSpecific()
    {
        setValues.Instance.isDoneShot = true;
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("GUN -- 01").GetComponent<AudioSource>().Stop();
        GameObject.Find("HUNT FAIL (1)").GetComponent<AudioSource>().Play();
        joystick.GetComponent<Image>().enabled = false;
        joystickCover.GetComponent<Image>().enabled = false;

        flagGameOver = true;
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(3);
        }

        dashBoard.SetActive(false);
        scope.SetActive(false);
        gameoverDialogueSpecific.SetActive(true);

        StartCoroutine(OnLateGamePause(1));
    }

    /// <summary>
    /// Update starts this with a 4-second delay.
    /// </summary>
    IEnumerator OnLevelComplete(float delay)
	{
        // Runs before the first yield, so by the next frame the threshold check in Update no
        // longer matches.
        setValues.Instance.EnemiesThreshold = 0;
        GameObject.Find("GAME PLAY").GetComponent<AudioSource>().enabled = false;	
		yield return new WaitForSeconds (delay);
        joystick.GetComponent<Image>().enabled = false;
        joystickCover.GetComponent<Image>().enabled = false;
        miniMap.transform.position = new Vector3(-540, miniMap.transform.position.y, miniMap.transform.position.z);
        // Unlocks a level only when the highest unlocked one is being played, capped at 6. For
        // example, Level 3 with LevelUnlock 3 gives 4; replaying level 2 leaves LevelUnlock
        // unchanged.
        if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.Level < 6)
        {
            Preferences.Instance.LevelUnlock++;
        }
        
        flagLevelComplete = true;
		levelCompleteDialog.SetActive(true);
		dashBoard.SetActive(false);
		scope.SetActive(false);
		
        // Level 6 has no successor, so its Next button is hidden. GameObject.Find only finds
        // active objects, so this has to follow the dialog's activation.
        if (Preferences.Instance.Level == 6)
        {
            GameObject.Find("Next").SetActive(false);
        }

		// The freeze comes 2 seconds later; the coin, sound and ad steps below run at once.
		StartCoroutine(OnLateGame(2));
		
		// Adds 300 coins once per scene, only while the balance is 2000 or less, so this path can
		// raise it to at most 2300.
		if (Preferences.Instance.LevelCoins <= 2000 && !isCoinInc)
		{
			isCoinInc = true;
			Preferences.Instance.LevelCoins += 300;
		}
        GameObject.Find("HUNT COMPLETE (2)").GetComponent<AudioSource>().Play();
        if (PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowAd(4);
        }
	}
	IEnumerator enableFlag()
	{
		yield return new WaitForSeconds (5f);
		flagLevelComplete = true;
	}

	public void OnGameResume()
	{
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        // Also stops the pause's queued freeze, so resuming cannot be undone by it; a pending level
        // complete goes on.
        StopCoroutine("OnLateGamePause");
		joystick.GetComponent<Image>().enabled = true;
		joystickCover.GetComponent<Image>().enabled = true;
        miniMap.transform.position = new Vector3(0, miniMap.transform.position.y, miniMap.transform.position.z);
		pauseDialog.SetActive(false);
		dashBoard.SetActive (true);
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}

	public void OnGameReplay()
	{
        Application.LoadLevel(1);
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
    }

    public void OnNextLevel()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        // The menu opens level selection, where the level just unlocked is chosen.
        setValues.Instance.isComeFromNextLevel = true;
        Application.LoadLevel("MainMenu");
    }
	
	public void MainMenu()
	{
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
		Application.LoadLevel ("MainMenu");
	}

	IEnumerator OnLateGame(int t)
	{
		yield return new WaitForSeconds(t);
		Time.timeScale = 0f;
	}

	IEnumerator OnLateGamePause(int t)
	{
		yield return new WaitForSeconds(t);
		Time.timeScale = 0f;
	}

    /// <summary>
    /// Level is 1-based, so level N uses levelsCamera[N - 1]; Level must lie between 1 and the
    /// array length.
    /// </summary>
    public void levelsCameraEnable()
    {
        levelsCamera[Preferences.Instance.Level - 1].SetActive(true);
    }

    public void levelsCameraDisable()
    {
        levelsCamera[Preferences.Instance.Level - 1].SetActive(false);
        normalCamera.SetActive(true);
    }

    /// <summary>
    /// Closes the help image and returns to play by restoring the joystick, the minimap position,
    /// the time scale and audio.
    /// </summary>
    public void helpScreen()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        miniMap.transform.position = new Vector3(0, miniMap.transform.position.y, miniMap.transform.position.z);
        Debug.Log("inside help image");
        helpimge.SetActive(false);
        joystick.GetComponent<Image>().enabled = true;
        joystickCover.GetComponent<Image>().enabled = true;
        isClicked = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
    public GameObject[] Guns;
}
