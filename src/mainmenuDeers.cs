/*
 * Animates an animal in the menu scene. Start registers its clips under fixed names with slower
 * playback and, unless isMoveDeer is set, picks a random waypoint every 3 seconds after a 2-second
 * delay. While isMoveDeer is false, FixedUpdate loops the run clip, turns toward the current
 * waypoint and drives the CharacterController with simple gravity. Setting isMoveDeer to true
 * before Start keeps the animal in place.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class mainmenuDeers : MonoBehaviour
{
    public AnimationClip walkClip;
    public AnimationClip runClip;
    public AnimationClip deathClip;
    public AnimationClip idleClip;
    public AnimationClip eatingClip;
    public AnimationClip attackingClip;

    CharacterController controller;
    public Transform[] aiPathObject;
    int index;
    public float speed = 10.0f;
    public bool isMoveDeer = false;
    private Vector3 moveDirection = Vector3.zero;


    // Use this for initialization
    void Start()
    {
        
        // These names are the keys used by the string lookups below.
        GetComponent<Animation>().AddClip(idleClip, "idle");
        GetComponent<Animation>().AddClip(walkClip, "walk");
        GetComponent<Animation>().AddClip(runClip, "run");
        GetComponent<Animation>().AddClip(deathClip, "death");
        GetComponent<Animation>().AddClip(eatingClip, "deer_eating");
        GetComponent<Animation>().AddClip(attackingClip, "deer_attack");


        GetComponent<Animation>()["death"].speed = 0.3f;
        GetComponent<Animation>()["deer_eating"].speed = 0.3f;
        GetComponent<Animation>()["deer_attack"].speed = 0.3f;
        GetComponent<Animation>()["walk"].speed = 0.3f;

        controller = GetComponent<CharacterController>();
        if (!isMoveDeer)
        {
            InvokeRepeating("ActiveMe", 2, 3f);
        }

    }

    void Update()
    {
    }

    void FixedUpdate() { 
    
     if (!isMoveDeer) {
         
            GetComponent<Animation>()["run"].wrapMode = WrapMode.Loop;
            GetComponent<Animation>()["run"].speed = 0.3f;
            GetComponent<Animation>().Play("run");
            // index starts at 0, so the animal faces aiPathObject[0] until ActiveMe first runs 2
            // seconds in.
            transform.LookAt(aiPathObject[index].position);
            if (controller.isGrounded)
            {
                Debug.Log("inside" + gameObject.name);
                // Forward speed is 0.5 × speed in local z, which is 5 units per second at the
                // default 10. The heading is only rebuilt while grounded, so in the air the last
                // direction is kept.
                moveDirection = new Vector3(0, 0, 0.5f);
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= speed;
            }
            // Adds 20 units/s² of downward speed each step; landing resets it because
            // moveDirection is rebuilt.
            moveDirection.y -= 20.0f * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            
        }
    
    }

    void ActiveMe()
    {

        foreach (Transform p in aiPathObject)
        {

            p.gameObject.SetActive(false);
        }
        // The integer Random.Range excludes its upper bound, so index is always a valid slot. All
        // waypoints are hidden first and only the chosen one is shown.
        index = UnityEngine.Random.Range(0, aiPathObject.Length);
        aiPathObject[index].gameObject.SetActive(true);
    }
}
