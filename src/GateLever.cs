/*
 * Handles a gate switch that needs a lever part. While the main camera is in the trigger, E
 * (unpaused and not yet pulled) reports the missing lever, fits it when Lever1.grabbed is set, or,
 * once fitted, pulls it on a later press. Pulling plays the lever and gate animations and the gate
 * sound and shakes the camera for 7.3 seconds. pushed then blocks further use and the prompt on
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GateLever : MonoBehaviour
{
    public bool interact;
    public bool pushed;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public GameObject lever;
    public AudioSource pull;
    public AudioSource leverFix;
    public AudioSource gateOpening;
    public Animator LeverAnim;
    public Animator gate;
    public Animator shakeCam;
    void Start()
    {
        itemText.text = "";
    }

    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) == true && Pause.isPaused == false && pushed == false)
        {
            if (Lever1.grabbed == true)
            {
                // Fitting and pulling take two separate presses; the active state of the lever
                // object records which step comes next.
                if (lever.active == false)
                {
                    lever.SetActive(true);
                    leverFix.Play();
                }
                else
                {
                    pushed = true;
                    pull.Play();
                    itemText.text = "";
                    LeverAnim.SetTrigger("pull");
                    gate.SetTrigger("open");
                    gateOpening.Play();
                    StartCoroutine(openingGate());
                }
            }
            else
            {
                // A new message starts only when none is showing, so repeated presses don't start
                // extra hide timers.
                if (infoText.text == "")
                {
                    infoText.text = "Lever is missing";
                    StartCoroutine(hideInfo());
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera") == true && pushed == false)
        {
            interact = true;
            itemText.text = "Gate Switch";
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera") == true)
        {
            interact = false;
            itemText.text = "";
        }
    }

    IEnumerator hideInfo()
    {
        yield return new WaitForSeconds(2f);
        infoText.text = "";
        StopCoroutine(hideInfo());
    }

    IEnumerator openingGate()
    {
        // mildShake holds until noShake fires 7.3 seconds later.
        shakeCam.SetTrigger("mildShake");
        yield return new WaitForSeconds(7.3f);
        shakeCam.SetTrigger("noShake");
    }
}
