/*
 * Plays footstep sounds on a timer set by movement state and floor type. Each frame Update rates
 * the player as idle, walking or running from the movement keys, Shift, Stamina.tired and
 * finalDoorClose.closed. It then counts cooldown down and, at zero, plays one of four clips chosen
 * by soundRNG for the current FloorType. OnTriggerEnter sets FloorType from the tag of the floor
 * entered, and the value stays until another tagged floor is touched.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
    public AudioSource normal_step1, normal_step2, normal_step3, normal_step4;
    public AudioSource normal_steprun1, normal_steprun2, normal_steprun3, normal_steprun4;
    public AudioSource wood_step1, wood_step2, wood_step3, wood_step4;
    public AudioSource grass_step1, grass_step2, grass_step3, grass_step4;

    /// <summary>
    /// The "floorname" default matches no branch, so no steps sound until a tagged floor trigger is
    /// entered.
    /// </summary>
    public string FloorType = "floorname";
    public string State = "idle";

    public float cooldown;
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so (1, 5) yields 1 to 4, one value
    /// per clip.
    /// </summary>
    public int soundRNG;

    void Start()
    {
        cooldown = 1f;
        soundRNG = Random.Range(1, 5);
        // Clears the static closed flag at start so sprinting is possible again in a fresh scene.
        finalDoorClose.closed = false;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // Shift with S held never runs, so moving backward is always a walk.
                if (Input.GetKey(KeyCode.S))
                {
                    State = "walking";
                }
                else if (Stamina.tired == false)
                {
                    // Once finalDoorClose.closed is set, sprinting falls back to walking.
                    if (finalDoorClose.closed == false)
                    {
                        State = "running";
                    }
                    else
                    {
                        State = "walking";
                    }
                }
                else
                {
                    State = "walking";
                }
            }
            else
            {
                State = "walking";
            }
            
        }
        else
        {
            State = "idle";
        }

        // cooldown is shared by both states, is not reset on a state change and holds still while
        // idle. For example, switching from running with 0.3 left to walking plays the next step
        // after 0.3 seconds.
        if (State == "walking")
        {
            cooldown = cooldown - 1f * Time.deltaTime;

            if (cooldown <= 0)
            {
                if (FloorType == "normal")
                {
                    if (soundRNG == 1)
                    {
                        normal_step1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        normal_step2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        normal_step3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        normal_step4.Play();
                    }
                }

                if (FloorType == "wood")
                {
                    if (soundRNG == 1)
                    {
                        wood_step1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        wood_step2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        wood_step3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        wood_step4.Play();
                    }
                }

                if (FloorType == "grass")
                {
                    if (soundRNG == 1)
                    {
                        grass_step1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        grass_step2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        grass_step3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        grass_step4.Play();
                    }
                }

                // Walking cadence is one step per second; a new clip index is drawn each step, so
                // the same clip can repeat.
                cooldown = 1f;

                soundRNG = Random.Range(1, 5);
            }
        }

        if (State == "running")
        {
            cooldown = cooldown - 1f * Time.deltaTime;

            if (cooldown <= 0)
            {
                if (FloorType == "normal")
                {
                    if (soundRNG == 1)
                    {
                        normal_steprun1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        normal_steprun2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        normal_steprun3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        normal_steprun4.Play();
                    }
                }

                // On wood and grass the running branch plays the walking clips at the faster
                // cadence; only the normal floor has separate running clips.
                if (FloorType == "wood")
                {
                    if (soundRNG == 1)
                    {
                        wood_step1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        wood_step2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        wood_step3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        wood_step4.Play();
                    }
                }

                if (FloorType == "grass")
                {
                    if (soundRNG == 1)
                    {
                        grass_step1.Play();
                    }

                    if (soundRNG == 2)
                    {
                        grass_step2.Play();
                    }

                    if (soundRNG == 3)
                    {
                        grass_step3.Play();
                    }

                    if (soundRNG == 4)
                    {
                        grass_step4.Play();
                    }
                }

                // Running cadence is one step every half second.
                cooldown = 0.5f;

                soundRNG = Random.Range(1, 5);
            }
        }
    }

    /// <summary>
    /// Tags must match exactly; a collider with any other tag leaves FloorType unchanged.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "floor_normal")
        {
            FloorType = "normal";
        }

        if (other.gameObject.tag == "floor_wood")
        {
            FloorType = "wood";
        }

        if (other.gameObject.tag == "floor_grass")
        {
            FloorType = "grass";
        }
    }
}
