/*
 * Each frame, drives the camera animator from movement keys: one of the idle, run or crawl
 * triggers is set and the other two are reset, so only one stays pending. Running needs Shift,
 * stamina, not being in a vent and the final door still open.
 */
using UnityEngine;

public class Bobbing : MonoBehaviour
{
    //detects movement input for animator
    public Animator cam;
    public bool walking;

    void Start()
    {
        // closed is static and keeps its value across scene loads, so it is cleared here to allow
        // running again.
        finalDoorClose.closed = false;
    }

    // Update is called once per frame
    void Update()
    {
        // S alone never enters this branch, so it falls through to idle.
        if (Input.GetKey(KeyCode.W) == true || Input.GetKey(KeyCode.A) == true || Input.GetKey(KeyCode.D)) //player presses forward, walking animation plays
        {
            walking = true;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // Shift with S forces idle instead of running.
                if (Input.GetKey(KeyCode.S)) //for keeping walking
                {
                    cam.SetTrigger("idle");
                    cam.ResetTrigger("run");
                    cam.ResetTrigger("crawl");
                }
                else if(Stamina.tired == false) //run
                {
                    if (inVentCrawling.inVent == false)
                    {
                        if(finalDoorClose.closed == false)
                        {
                            cam.SetTrigger("run");
                            cam.ResetTrigger("idle");
                            cam.ResetTrigger("crawl");
                        }
                        else
                        {
                            cam.SetTrigger("idle");
                            cam.ResetTrigger("run");
                            cam.ResetTrigger("crawl");
                        }
                    }
                    else
                    {
                        cam.SetTrigger("crawl");
                        cam.ResetTrigger("idle");
                        cam.ResetTrigger("run");
                    }

                }
                else
                {
                    cam.SetTrigger("idle");
                    cam.ResetTrigger("run");
                    cam.ResetTrigger("crawl");
                }
            }
            else
            {
                // Without Shift, walking is cleared outside vents, but inside a vent the crawl
                // animation keeps playing.
                if (inVentCrawling.inVent == false)
                {
                    walking = false;
                    cam.SetTrigger("idle");
                    cam.ResetTrigger("run");
                    cam.ResetTrigger("crawl");
                }
                else
                {
                    cam.SetTrigger("crawl");
                    cam.ResetTrigger("run");
                    cam.ResetTrigger("idle");
                }
            }
        }
        else //no input then idle
        {
            cam.SetTrigger("idle");
            cam.ResetTrigger("run");
            cam.ResetTrigger("crawl");
        }
    }
}
