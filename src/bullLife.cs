/*
 * When this trigger touches an object tagged "hurdles", it plays the scream sound (unless it is
 * already playing) and takes life from setValues.playerLife: 4 in free mode, 10 otherwise.
 */
using UnityEngine;

public class bullLife : MonoBehaviour {

    public string attackAnim;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("hurdles"))
        {
            Debug.Log("collision occurs");
            if (!GameObject.Find("BULL SCREAM").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("BULL SCREAM").GetComponent<AudioSource>().Play();
            }
                   if (setValues.Instance.isFreeMode)
            {

                // Starting from 100, 25 hits bring life to 0 in free mode and 10 hits in normal
                // mode; nothing here stops it going below 0.
                setValues.Instance.playerLife = setValues.Instance.playerLife - 4;

            }
            else {

                setValues.Instance.playerLife = setValues.Instance.playerLife - 10;
            }

            Debug.Log("setValues.Instance.playerLife"+setValues.Instance.playerLife);
        }

    }
}
