/*
 * Controls a character that must not be shot. Start registers four legacy clips under fixed names
 * and loops a slowed idle. FixedUpdate applies gravity through the CharacterController while it is
 * airborne. DontShootMe activates the particle object, plays the death clip once and destroys the
 * object after 5 seconds.
 */
using UnityEngine;

public class DontShoot : MonoBehaviour {

    public GameObject particle;
    public AnimationClip walkClip, runClip, deathClip, idleClip;
    CharacterController controller;
    Vector3 moveDirection = Vector3.zero;
    public Transform[] aiPathObject;
    int index;
    public float speed = 10.0f;
    void Start () {
        GetComponent<Animation>().AddClip(idleClip, "idle");
        GetComponent<Animation>().AddClip(walkClip, "walk");
        GetComponent<Animation>().AddClip(runClip, "run");
        GetComponent<Animation>().AddClip(deathClip, "death");

        GetComponent<Animation>()["idle"].speed = .2f;
        GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play("idle");
        controller = GetComponent<CharacterController>();

        // Calls ActiveMe by name, first after 2 seconds and then every 5 seconds.
        InvokeRepeating("ActiveMe", 2, 5f);
    }
    void FixedUpdate()
    {
        // Only moveDirection.y changes, losing 20 units/s each step while airborne; nothing here
        // resets it, so the fall speed keeps growing until the controller reports grounded.
        if (!controller.isGrounded)
        {
            moveDirection.y -= 20f * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
    }

    void DontShootMe()
    {
        particle.SetActive (true);
        GetComponent<Animation>()["death"].speed = .2f;
        GetComponent<Animation>()["death"].wrapMode = WrapMode.Once;
        GetComponent<Animation>().Play("death");
        Destroy(gameObject, 5f);
    }
}
