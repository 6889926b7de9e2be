/*
 * On start, scales this object toward scaleVal on the named axis in an endless linear ping-pong at
 * speed 0.1.
 */
using UnityEngine;
public class ScaleEffect : MonoBehaviour {
    public string axis;
    public float scaleVal;
	// Use this for initialization
	void Start () {
        iTween.ScaleTo(gameObject, iTween.Hash(axis,scaleVal,"loopType",iTween.LoopType.pingPong,"speed",0.1f,"easeType",iTween.EaseType.linear));
	
	}


}
