/*
 * Each frame, moves the object along local forward by the vertical input axis and along local
 * right by the horizontal axis, scaled by components of speed and by frame time.
 */
using UnityEngine;

public class moveController : MonoBehaviour {
    public Vector3 speed;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.forward * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") * speed.z * Time.deltaTime);

        transform.Translate(Vector3.right * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") * speed.y * Time.deltaTime);
    }
}
