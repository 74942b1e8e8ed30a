/*
 * Handles the entrance door. Pressing E while the camera is in the trigger opens the door only if
 * BuildingKey.grabbed is set; otherwise it plays a locked sound and shows a message. Opening sets
 * the static unlocked flag that ElectricLever requires, so the key, then this door, then the lever
 * must be used in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BuildingDoor : MonoBehaviour
{
    public bool interact;
    /// <summary>
    /// Once set, OnTriggerStay no longer restores the prompt, so the door can only be opened once.
    /// </summary>
    public bool alreadyPressed;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public Animator door;
    public AudioSource open;
    public AudioSource locked;
    public GameObject thunder;
    /// <summary>
    /// Static so ElectricLever can check it without a reference.
    /// </summary>
    public static bool unlocked;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
        infoText.text = "";
        // Static flags survive scene reloads, so this reset keeps a replay from starting with the
        // door already unlocked.
        unlocked = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false)
        {
            if(BuildingKey.grabbed == true)
            {
                interact = false;
                itemText.text = "";
                door.SetTrigger("opening");
                alreadyPressed = true;
                thunder.SetActive(true);
                open.Play();
                unlocked = true;
                // After a successful unlock, the "Door Unlocked" message appears only if no other
                // message is showing.
                if (infoText.text == "")
                {
                    infoText.text = "Door Unlocked";
                    StartCoroutine(hideInfo());
                }
            }
            else
            {
                // While the locked message is still visible, further presses are silent because
                // the sound plays inside this check.
                if (infoText.text == "")
                {
                    infoText.text = "This Door is Locked";
                    locked.Play();
                    StartCoroutine(hideInfo());
                }
                    
            }

        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MainCamera") && alreadyPressed == false)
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
