/*
 * The first time the player stays in the trigger, plays thunder and flashes a light twice within
 * about 0.2 seconds, then deactivates this trigger object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class thunderJumpscare : MonoBehaviour
{
    public AudioSource thunder;
    public bool triggered = false;
    public GameObject light;
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && triggered == false)
        {
            StartCoroutine(lightning());
            // Set in the same frame, so later OnTriggerStay calls do nothing.
            triggered = true;
            thunder.Play();
        }
    }

    IEnumerator lightning()
    {
        yield return new WaitForSeconds(0.1f);
        light.SetActive(true);
        yield return new WaitForSeconds(0.03f);
        light.SetActive(false);
        yield return new WaitForSeconds(0.03f);
        light.SetActive(true);
        yield return new WaitForSeconds(0.03f);
        light.SetActive(false);

        // Deactivating the object after the flashes removes the trigger.
        gameObject.SetActive(false);
    }
}
