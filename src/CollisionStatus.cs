/*
 * Plays a car's crash once per hit. The first trigger or collision while hasCrashed is false plays
 * CarCrash at 1.5 speed, enlarges the child particles and starts a timer. Update advances that
 * timer, and past 0.7 seconds it shrinks the particles, deactivates the car, sets CarCrash to run
 * backward from its end at high speed, and clears hasCrashed.
 */
using UnityEngine;

public class CollisionStatus : MonoBehaviour
{
    public bool hasCrashed;
    /// <summary>
    /// Zero means idle; any other value counts seconds since the hit.
    /// </summary>
    float timer;

	// Use this for initialization
	void Start () 
    {
        hasCrashed = false;
	}

    // Update is called once per frame
    void Update()
    {
       
        if (timer != 0)
        {
            timer += Time.deltaTime;
            // Past one second the timer returns to zero, so Update stops counting.
            if (timer > 1)
            {
                timer = 0;
            }
            else
            {
                if (timer > 0.7f && hasCrashed)
                {
                    ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();

                    childparticle.startSize = 1;

                    gameObject.SetActive(false);

                    Animation anim = gameObject.GetComponent<Animation>();

                    anim["CarCrash"].speed = -200.0f;
                    anim["CarCrash"].time = anim["CarCrash"].length; //Set animation time at the end of the animation
                    anim.Play("CarCrash");

                    hasCrashed = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!hasCrashed)
        {
            hasCrashed = true;
            // Starting at one frame's deltaTime makes the timer non-zero, which is what lets
            // Update start counting.
            timer = Time.deltaTime;
            
            Animation anim = gameObject.GetComponent<Animation>();
            anim["CarCrash"].speed = 1.5f;
            anim.Play("CarCrash");

            ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();
            childparticle.startSize = 10;
        }
    }

    /// <summary>
    /// Same response as the trigger path; hasCrashed keeps a second contact from restarting the
    /// crash.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (!hasCrashed)
        {
            hasCrashed = true;
            timer = Time.deltaTime;

            Animation anim = gameObject.GetComponent<Animation>();

            anim["CarCrash"].speed = 1.5f;
            anim.Play("CarCrash");

            ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();
            childparticle.startSize = 10;
        }
    }
}
