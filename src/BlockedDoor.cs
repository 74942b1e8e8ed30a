/*
 * Shows an "Open" prompt while the main camera is inside the trigger, and on E (when not paused)
 * shows a two-second message instead of opening anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BlockedDoor : MonoBehaviour
{
    public bool interact;
    public TMP_Text itemText;
    public TMP_Text infoText;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
        infoText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false)
        {
            // The message is set only while the info line is empty, so pressing E again during the
            // two seconds does not start a second hide timer.
            if (infoText.text == "")
            {
                infoText.text = "Do something with the valve first";
                StartCoroutine(hideInfo());
            }

        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = true;
            itemText.text = "Open";
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = false;
            itemText.text = "";
        }
    }
    IEnumerator hideInfo()
    {
        yield return new WaitForSeconds(2);
        infoText.text = "";
        StopCoroutine(hideInfo());
    }
}
