/*
 * Plays amb once when the player first stays in this trigger, then starts amb2 33 seconds later;
 * played stops later frames from restarting either sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AMB1Trigger : MonoBehaviour
{
    bool played;
    public AudioSource amb;
    public AudioSource amb2;


    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && played == false)
        {
            amb.Play();
            played = true;
            StartCoroutine(ambChange());
        }
    }

    IEnumerator ambChange()
    {
        yield return new WaitForSeconds(33f);
        amb2.Play();
    }
}
