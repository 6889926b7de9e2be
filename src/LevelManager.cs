/*
 * Shows the current level's objective screen when gameplay opens and keeps time at zero until the
 * player dismisses it. CloseObjective hides the panels, restores the joystick and minimap, plays
 * the ambient sounds and resumes time. OnGameInfo reopens the free-mode or normal objective panel
 * and stops time and audio one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    public List<GameObject> Levels = new List<GameObject>();
    public GameObject[] storyBoard;
    public GameObject[] Pos;
    public GameObject Player;
    public GameObject pinchZOOM;
    public GameObject minimap;
    public GameObject joystick, joystickCover;
    public GameObject levels;



    void Start()
    {
        minimap.transform.position = new Vector3(-540, minimap.transform.position.y, minimap.transform.position.z);
        pinchZOOM.SetActive(false);
        Debug.Log("Preferences.Instance.Level" + Preferences.Instance.Level);
        // Level is 1-based here too: storyBoard and Pos are indexed with Level - 1. A Level above
        // Levels.Count instead activates the last entry of Levels.
        if (Preferences.Instance.Level <= Levels.Count)
        {
            Debug.Log("level number"+Preferences.Instance.Level);
            levels.SetActive(true);
            storyBoard[Preferences.Instance.Level - 1].SetActive(true);

            Debug.Log("object name" + Pos[Preferences.Instance.Level - 1].name);
        }

        else if (Preferences.Instance.Level > Levels.Count)
        {
            Levels[Levels.Count - 1].gameObject.SetActive(true);
        }
        // Time stays stopped from the start until CloseObjective sets it back to 1.
        Time.timeScale = 0;
    }
    void Update()
    {
        if (ConsoliAds.Instance.admobBanner)
        {
            ConsoliAds.Instance.HideBanner();
        }
    }
    public void CloseObjective()
    {
        if (!setValues.Instance.isFreeMode)
        {
            GameObject.Find("PEOPLE SCREAM -- 02").GetComponent<AudioSource>().Play();
        }
        levels.SetActive(false);
        // Cancels OnGameInfo's pending freeze when the objective is closed within a second;
        // otherwise time and audio would stop again after resuming.
        StopAllCoroutines();
        minimap.transform.position = new Vector3(0, minimap.transform.position.y, minimap.transform.position.z);
        joystick.GetComponent<Image>().enabled = true;
        joystickCover.GetComponent<Image>().enabled = true;
        // OnGameInfo only uses panels 0 and 1, so hiding both covers either mode.
        storyBoard[0].SetActive(false);
        storyBoard[1].SetActive(false);
        Time.timeScale = 1;
        GameObject.Find("DEER RUNNING").GetComponent<AudioSource>().Play();
        if (Preferences.Instance.Level == 1)
        {
        }
        AudioListener.pause = false;
    }

    public void OnGameInfo()
    {
        StartCoroutine(OnLateGamePause(1));
        minimap.transform.position = new Vector3(-540, minimap.transform.position.y, minimap.transform.position.z);
        joystick.GetComponent<Image>().enabled = false;
        joystickCover.GetComponent<Image>().enabled = false;
        levels.SetActive(true); 
        if (setValues.Instance.isFreeMode)
        {
            storyBoard[0].SetActive(true);
        }
        else
        {
            storyBoard[1].SetActive(true);
        }
    }

    IEnumerator ExitObjective()
    {
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
    }

    IEnumerator closePinchZoom()
    {
        yield return new WaitForSeconds(4);
        pinchZOOM.SetActive(false);
    }

    IEnumerator OnLateGamePause(int t)
    {
        yield return new WaitForSeconds(t);
        Time.timeScale = 0f;
        AudioListener.pause = true;
    }
}
