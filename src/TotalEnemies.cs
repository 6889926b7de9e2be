/*
 * Sets up a hunting level. In free mode, Awake hides the people group and the Hunt object and
 * shows a total of 0; otherwise it shows 11. Start then resets the shared round state in
 * setValues: threshold 11, counter 0, life 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalEnemies : MonoBehaviour {
    public GameObject Peoples;
    public Text total;
    public GameObject[] obj;
   

    void Awake() {

        if (setValues.Instance.isFreeMode)
        {

            Peoples.SetActive(false);
            GameObject.Find("Hunt").SetActive(false);
            total.text = "0";
        }
        else {

            total.text = "11";
        }

      

    }

	// Use this for initialization
	void Start ()
    {

        // Writing Level saves every Preferences value to disk.
        Preferences.Instance.Level = 1;
        setValues.Instance.isDoneShot = false;
        setValues.Instance.EnemiesCounter = 0;
        setValues.Instance.isFiringStarted = false;
        setValues.Instance.EnemiesThreshold = 11;
        setValues.Instance.playerLife = 100;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

  
}
