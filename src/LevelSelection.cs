/*
 * Drives the level-selection menu. ForwardNavigation and BackNavigation move a page index, count,
 * between 0 and 5. Each step shows only levels[count] and hides an arrow image at either end by
 * setting its alpha to 0. levelsCheck locks every entry at or beyond Preferences.LevelUnlock.
 * Picking a level stores its 1-based number, shows a waiting panel with a looping bullet animation
 * and loads GamePlay after 3 seconds. modeSelection sets free or normal mode and its starting
 * level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour
{
    public Sprite lockSprite;
	public Sprite menuBG;
    
		public GameObject pleaseWait;
	public GameObject menu;
	public GameObject gamemenu;
	public GameObject storePopUp;
	public GameObject storeDialgue;
	public GameObject levelSelection;
    public GameObject[] levels;
    /// <summary>
    /// Zero-based page index; LevelPresBtn adds 1 to get the level number, so count 0 plays level 1
    /// and count 5 plays level 6.
    /// </summary>
    public int count;
public Text totalCash;
	public Slider slider;
	private float Slidervalue;
	private float inc;
	public GameObject[] levelModes;
	public GameObject[] bullets;
	private int bulletCount;
    /// <summary>
    /// Only its Count is read, and that sets how many entries of levels levelsCheck updates, so
    /// levels needs at least that many entries.
    /// </summary>
    public List<Button> selectionButtons = new List<Button>();

    void Start()
    {
		bulletCount = 0;
        
        
    }
    void LateUpdate()
    {
        if (ConsoliAds.Instance.admobBanner)
        {
            ConsoliAds.Instance.HideBanner();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
        }
    }
    public void BackMainMenu()
    {
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        this.gameObject.SetActive(false);
        menu.SetActive(true);
    }


    
    /// <summary>
    /// Both coroutines start together. ShowBullets keeps restarting itself until nextScene loads
    /// GamePlay 3 seconds later, and the scene change ends both.
    /// </summary>
    public void LevelsCommon(int LevelNumber)
    {
        Preferences.Instance.Level = LevelNumber;
        pleaseWait.SetActive (true);
		StartCoroutine (ShowBullets ());
        StartCoroutine(nextScene());
    }

    IEnumerator loadGameplay()
    {
		yield return new WaitForSeconds (2.0f);
        Application.LoadLevel("GamePlay");
    }

    public void LevelPresBtn()
    {
        int levelNumber = count + 1;
        Debug.Log("count on press" + levelNumber);
        LevelsCommon(levelNumber);
    }

    IEnumerator hideBannerhere()
    {
		yield return new WaitForSeconds (0);
        ConsoliAds.Instance.HideBanner();
    }
	
	IEnumerator nextScene()
	{
		yield return new WaitForSeconds (3.0f);
		Application.LoadLevel ("GamePlay");
	}

	/// <summary>
	/// Shows the platform's large activity spinner on handheld devices; it is static, so it needs
	/// no instance.
	/// </summary>
	public static void StartDialog(){
		Handheld.SetActivityIndicatorStyle( AndroidActivityIndicatorStyle.Large );
		Handheld.StartActivityIndicator();
	}






    public void ForwardNavigation()
	{
		// Any forward press makes the back arrow visible again.
		GameObject.Find("BackNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        if (count < 5)
        {
            GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
            count = count + 1;
            enableLevels();
        }
		else
		{
			GameObject.Find("ForwardNav").GetComponent<Image>().color = new Color(1, 1, 1, 0);
			GameObject.Find("BackNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
        // Checked after the increment, so the forward arrow disappears as soon as the last page is
        // reached instead of on the next press.
        if (count == 5)
        {
			
			
            GameObject.Find("ForwardNav").GetComponent<Image>().color = new Color(1, 1, 1, 0);
			GameObject.Find("BackNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        Debug.Log("count" + count);
    }
    public void BackNavigation()
    {
	GameObject.Find("ForwardNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        if (count > 0)
        {
            GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
            count = count - 1;
            enableLevels();
        }
        else
		{
			GameObject.Find("ForwardNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
			GameObject.Find("BackNav").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
        // Mirrors the forward case: the back arrow disappears as soon as page 0 is reached.
        if (count == 0)
		{
			GameObject.Find("ForwardNav").GetComponent<Image>().color = new Color(1, 1, 1, 1);
			GameObject.Find("BackNav").GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
    }

    /// <summary>
    /// Exactly one page stays active while count is within range, then the lock states are
    /// refreshed.
    /// </summary>
    private void enableLevels()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (i == count)
            {
                levels[i].SetActive(true);
            }
            else
            {
                levels[i].SetActive(false);
            }
        }
        levelsCheck();
    }

    private void levelsCheck()
    {
        Debug.Log("Preferences.Instance.LevelUnlock" + Preferences.Instance.LevelUnlock);
        for (int i = 0; i < selectionButtons.Count; i++)
        {
            // LevelUnlock counts unlocked levels. With LevelUnlock 3, entries 0 to 2 hide their
            // child named "lock" and enable their button, and entries 3 and above are locked.
            if (i < Preferences.Instance.LevelUnlock)
            {
                levels[i].gameObject.transform.FindChild("lock").GetComponent<Image>().enabled = false;
                levels[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                levels[i].gameObject.transform.FindChild("lock").GetComponent<Image>().enabled = true;
                levels[i].GetComponent<Button>().enabled = false;
            }
        }
    }

    public void showStoreDialogue()
    {
        storePopUp.SetActive(false);
        storeDialgue.SetActive(true);
        levelSelection.SetActive(false);
    }

    IEnumerator sliderInc(float Xvalue)
    {
		Debug.Log ("isnide slider inc");
		inc = inc + Xvalue;
		slider.value = inc;
		if (inc >= 130.0f)
        {
            Application.LoadLevel("GamePlay");
        }
        else
        {
            yield return new WaitForSeconds(0.001f);
            StartCoroutine(sliderInc(1.0f));
        }
    }
    
	/// <summary>
	/// Every 0.4 s it shows the next of bullets[0] to bullets[3]; on the fifth tick it hides them
	/// all and resets, so one cycle lasts 2 seconds. It needs at least four bullets and restarts
	/// itself until the scene changes.
	/// </summary>
	private IEnumerator ShowBullets()
	{
		yield return new WaitForSeconds (0.4f);
		Debug.Log ("counter" + bulletCount);
		if (bulletCount<4)
		{
			bullets[bulletCount].SetActive(true);
			bulletCount = bulletCount + 1;
		}
		else
		{
			for(int i=0;i<bullets.Length;i++)
			{
				bullets[i].SetActive(false);
			    bulletCount = 0;
			}
		}
		StartCoroutine (ShowBullets());
	}

	/// <summary>
	/// Index 3 reloads build scene 1. Otherwise levelModes[i] is shown: 0 selects free mode
	/// starting at level 1, and any other index selects normal mode at level 2.
	/// </summary>
	public void modeSelection(int i)
	{
        GameObject.Find("BUTTON (5)").GetComponent<AudioSource>().Play();
        Debug.Log ("inside mode selection");
		if (i == 3)
        {
            Application.LoadLevel(1);
        }
		else
		{
			levelModes [i].SetActive (true);
			if (i == 0) {
				setValues.Instance.isFreeMode = true;
				Preferences.Instance.Level = 1;
			} else {
				setValues.Instance.isFreeMode = false;
				Preferences.Instance.Level = 2;
			}
		}

	}
}
