/*
 * Opens the elevator door once the lever is pulled. E inside the trigger either opens it, plays
 * both sounds and activates the cat object, or, without power, shows a message and plays only the
 * press sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ElevatorButton : MonoBehaviour
{
    public bool interact;
    public bool pressed;
    public Animator button;
    public Animator elevatorDoor;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public AudioSource press;
    public AudioSource opening;

    public GameObject cat;
    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false && pressed == false)
        {
            // ElectricLever.leverPulled is static and set by the lever.
            if (ElectricLever.leverPulled == true)
            {
                elevatorDoor.SetTrigger("open");
                interact = false;
                pressed = true;
                itemText.text = "";
                opening.Play();
                press.Play();
                cat.SetActive(true);
            }
            else
            {
                // The press sound is inside this check, so repeated presses while the message is
                // visible make no sound.
                if(infoText.text == "")
                {
                    infoText.text = "Elevator isn't working yet";
                    StartCoroutine(hideInfo());
                    press.Play();
                }

            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera") && pressed == false)
        {
            interact = true;
            itemText.text = "Elevator Button";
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
