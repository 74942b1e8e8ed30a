/*
 * Each pipe carries the grabbed valve through three presses of E: connect and turn on one press,
 * then disconnect after 2.5 seconds. Turning shifts the lamp and light to green and raises the
 * static ValveCounter. A static flag lets only one pipe hold the valve at a time. Each disconnect
 * opens a random 3 to 5 second window of the static attacking flag. Every instance checks
 * ValveCounter each frame to move doors at counts 1 and 2 and to open the gate at 7.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ValvePiece : MonoBehaviour
{
    public bool interact, turned, connected, gateOpened;
    /// <summary>
    /// This is true during the jeffAttack window, and Start resets it.
    /// </summary>
    public static bool attacking = false;
    public int attackStopRNG;
    public TMP_Text itemText, infoText, objective, tip;
    public GameObject valve, counter, blockedDoor, lockedDoor, triggers2, doorBlock2, glitch, glitchVideo, jeff, valveCounterObj, spotted, light;
    public AudioSource turn, connect, disconnect, greenLight, gateOpening, music;
    public Animator ValveAnim, doorAnim, gate;
    public Renderer lamp;
    public Material red, green;
    /// <summary>
    /// "red" before turning and "green" after, never reset, so each pipe adds to the counter once.
    /// </summary>
    public string LampColor = "red";
    /// <summary>
    /// Shared by all pipes; each instance zeroes it in Start.
    /// </summary>
    public static int ValveCounter;
    void Start()
    {
        itemText.text = "";
        tip.text = "";
        lamp.material = red;
        attackStopRNG = Random.Range(1, 4);
        ValveCounter = 0;
        ValveConnector.ValveConnected = false;
        attacking = false;
    }

    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused)
        {
            if (Valve.grabbed == true)
            {
                // This red branch sets LampColor to green, so the green branch below also runs on
                // the same press. turned is still false until turning() ends, so that press does
                // not disconnect.
                if (LampColor == "red")
                {
                    // If another pipe holds the valve, connected stays false here and the press
                    // does nothing.
                    if (ValveConnector.ValveConnected == false && valve.active == false)
                    {
                        valve.SetActive(true);
                        connect.Play();
                        connected = true;
                        TextToAppear();
                        ValveConnector.ValveConnected = true;
                    }

                    // Connecting and turning happen on the same press, since connected was just
                    // set.
                    if (connected == true)
                    {
                        StartCoroutine(turning());
                        turn.Play();
                        itemText.text = "";
                        ValveAnim.SetTrigger("turn");
                        lamp.material = green;
                        LampColor = "green";
                        greenLight.Play();
                        ValveCounter++;
                        light.GetComponent<Light>().color = new Color(0, 1, 0, 1);
                    }
                }

                if (LampColor == "green")
                {
                    // turning() sets this 2.5 seconds after the turn.
                    if (turned == true)
                    {
                        interact = true;

                        if (connected == true)
                        {
                            connected = false;
                            valve.SetActive(false);
                            disconnect.Play();
                            ValveConnector.ValveConnected = false;

                            // Only after the first pipe is disconnected do the objectives clear,
                            // the door swap happen and triggers2 turn on.
                            if (ValveCounter == 1)
                            {
                                objective.text = "";
                                tip.text = "";
                                blockedDoor.SetActive(false);
                                lockedDoor.SetActive(true);
                                doorAnim.SetTrigger("opening");
                                triggers2.SetActive(true);

                            }
                            // Integer range gives an attack window of 3, 4 or 5 seconds.
                            attackStopRNG = Random.Range(3, 6);
                            StartCoroutine(jeffAttack());
                        }
                        else
                        {
                            // Text shows only while no info is up, so repeated presses don't stack
                            // hideInfo.
                            if (infoText.text == "")
                            {
                                infoText.text = "This pipe is already turned";
                                StartCoroutine(hideInfo());
                            }
                        }
                    }
                }
            }
            else
            {
                if (LampColor == "red")
                {
                    if (infoText.text == "")
                    {
                        infoText.text = "Valve is missing";
                        StartCoroutine(hideInfo());
                    }
                }
            }
        }

        if (ValveCounter == 1)
        {
            counter.SetActive(true);

            // Only the pipe still holding the valve shows the pipe objective and tip.
            if (connected == true)
            {
                objective.text = "Find and turn all seven pipes";
                tip.text = "Tip: Disconnect the valve after you're done";
            }
        }

        // This is reapplied every frame while the count stays at 2.
        if (ValveCounter == 2)
        {
            doorBlock2.SetActive(true);
            lockedDoor.SetActive(false);
        }

        if (ValveCounter == 7)
        {
            jeff.SetActive(false);
            // gateOpened belongs to each instance, so every ValvePiece runs this sequence once
            // when the count reaches 7.
            if (!gateOpened)
            {
                StartCoroutine(noise());
                gateOpened = true;
                gate.SetTrigger("open");
                gateOpening.Play();
                valveCounterObj.SetActive(false);
                spotted.SetActive(false);
                music.Stop();
            }
            
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            // The prompt is set on entry only, so TextToAppear is called again whenever connected
            // or turned change.
            interact = true;
            TextToAppear();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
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


    IEnumerator turning()
    {
        yield return new WaitForSeconds(2.5f);
        turned = true;
        TextToAppear();
    }

    /// <summary>
    /// Shows the glitch overlay and video for half a second.
    /// </summary>
    IEnumerator noise()
    {
        glitch.SetActive(true);
        glitchVideo.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        glitch.SetActive(false);
        glitchVideo.SetActive(false);

        StopCoroutine(noise());
 
    }

    /// <summary>
    /// Picks the prompt from state: Connect, then Turn, then Disconnect; nothing is shown while out
    /// of the trigger.
    /// </summary>
    void TextToAppear()
    {
        if(interact)
        {
            if (connected == false)
            {
                itemText.text = "Connect";
            }
            else
            {
                if (turned == false)
                {
                    itemText.text = "Turn";
                }
                else
                {
                    itemText.text = "Disconnect";
                }

            }
        }
    }

    IEnumerator jeffAttack()
    {
        attacking = true;
        yield return new WaitForSeconds(attackStopRNG);
        attacking = false;
        StopCoroutine(jeffAttack());
    }
}
