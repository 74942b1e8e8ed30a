/*
 * Powers the elevator once BuildingDoor.unlocked is set. Pulling the lever animates it, swaps the
 * two lamp materials, turns on both lights and sets the static leverPulled flag that
 * ElevatorButton requires. Before the door is unlocked, E only shows a two-second message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ElectricLever : MonoBehaviour
{
    public bool interact;
    public bool pulled;
    public Animator lever;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public Renderer lamp1;
    public Renderer lamp2;
    public Material redDead;
    public Material greenLight;
    public AudioSource down;
    /// <summary>
    /// Static so ElevatorButton can read it without a reference.
    /// </summary>
    public static bool leverPulled;
    public GameObject elevatorLight;
    public GameObject doorLight;
    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
        elevatorLight.SetActive(false);
        leverPulled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // pulled makes the lever usable only once.
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false && pulled == false)
        {
            if (BuildingDoor.unlocked == true)
            {
                lever.SetTrigger("down");
                interact = false;
                pulled = true;
                itemText.text = "";
                // lamp1 turns green and lamp2 takes the dead-red material, marking the powered
                // state.
                lamp1.material = greenLight;
                lamp2.material = redDead;
                down.Play();
                leverPulled = true;
                elevatorLight.SetActive(true);
                doorLight.SetActive(true);
            }
            else
            {
                if(infoText.text == "")
                {
                    infoText.text = "Get inside the building first";
                    StartCoroutine(hideInfo());
                }
            }
        }

        
    }

    /// <summary>
    /// Uses OnTriggerEnter, unlike the doors, so the prompt appears only on entry; after it is
    /// cleared it does not return until the camera leaves and enters again.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera") && pulled == false)
        {
            interact = true;
            itemText.text = "Activate";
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
