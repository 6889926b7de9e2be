/*
 * Runs an endless idle show for a menu deer: after a 4-second delay the object's legacy Animation
 * plays Fight Idle once, then loops Run, Eating and Hit Right in turn, each after a random pause,
 * and the sequence then starts over.
 */
using UnityEngine;
using System.Collections;

public class DeerMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(animateDeer());
	}

    IEnumerator animateDeer()
    {
        yield return new WaitForSeconds(4.0f);
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
        gameObject.GetComponent<Animation>().Play("Fight Idle");
        // Random.Range with int arguments excludes the maximum, so each pause is a whole 3, 4, 5
        // or 6 seconds.
        yield return new WaitForSeconds(Random.Range(3, 7));
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
        gameObject.GetComponent<Animation>().Play("Run");
        yield return new WaitForSeconds(Random.Range(3, 7));
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
        gameObject.GetComponent<Animation>().Play("Eating");
        yield return new WaitForSeconds(Random.Range(3, 7));
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
        gameObject.GetComponent<Animation>().Play("Hit Right");
        // Each pass starts a fresh coroutine, so Hit Right keeps looping through the next pass's
        // 4-second opening wait.
        StartCoroutine(animateDeer());
    }
	
	// Update is called once per frame
	void Update () {
	}
}
