/*
 * Drives the flashlight Animator each frame from the movement keys: holding any of W, A, S or D
 * fires the walk trigger, anything else fires idle, and walking records which one applied.
 */
using UnityEngine;

public class FLmovement : MonoBehaviour
{
    public Animator flashlight;
    public bool walking;
    void Update()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S))
        {
            walking = true;
            flashlight.SetTrigger("walk");
            flashlight.ResetTrigger("idle");
        }
        else 
        {
            walking = false;
            flashlight.SetTrigger("idle");
            flashlight.ResetTrigger("walk");
        }
    }
}
