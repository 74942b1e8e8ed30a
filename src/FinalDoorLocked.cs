/*
 * Runs the locked final door and the scripted ending it starts. While the main camera is inside
 * the trigger, the "Open" prompt shows and interaction is armed. Pressing E when unpaused shows a
 * locked message, hides the crosshair and flashlight hints, and starts the end coroutine once.
 * From then on Update fades the music out, while end switches six light groups off one by one,
 * hands over to a cutscene camera, plays a timed run of sounds and finally loads the ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class FinalDoorLocked : MonoBehaviour
{
    public bool interact;
    public bool alreadyPressed;
    public bool pressed;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public AudioSource locked;
    public AudioSource music;
    public AudioSource lightsOut;
    public AudioSource banging;
    public AudioSource kick;
    public AudioSource instense;
    public AudioSource boom;
    public AudioSource fear;
    public GameObject lights1;
    public GameObject lights2;
    public GameObject lights3;
    public GameObject lights4;
    public GameObject lights5;
    public GameObject lights6;
    public GameObject blackout;
    public GameObject player;
    public GameObject cutsceneCam;
    public GameObject flashlight;
    public GameObject jeff;
    public GameObject crosshair;
    public GameObject pauseBlock;
    public GameObject blackscreen;
    public GameObject noFL;
    public GameObject noFLtext;
    public float Mvolume;
    public Animator cutscene;
    void Start()
    {
        itemText.text = "";
        infoText.text = "";
        // Starting music level; Update copies Mvolume into the music source every frame, so this
        // is what plays before the door is used.
        Mvolume = 0.4f;
    }

    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) == true)
        {
            if (Pause.isPaused == false)
            {
                // An empty infoText means no message is up, so the message, the locked sound and
                // the two-second hide timer start only then.
                if (infoText.text == "")
                {
                    infoText.text = "This Door is Locked";
                    locked.Play();
                    StartCoroutine(hideInfo());
                }
                interact = false;
                // Stops OnTriggerStay from arming interact again, so this whole branch runs at
                // most once for this door.
                alreadyPressed = true;
                itemText.text = "";

                // pressed guards the coroutine so the sequence starts only once.
                if (pressed == false)
                {
                    StartCoroutine(end());
                    pressed = true;
                }

                crosshair.SetActive(false);
                pauseBlock.SetActive(true);
                noFL.SetActive(false);
                noFLtext.SetActive(false);
            }
        }

        // Volume is written every frame, so Mvolume changes are heard at once; after the press it
        // drops 0.2 per second, reaching 0 two seconds later (0.4 / 0.2).
        music.volume = Mvolume;
        if (pressed == true)
        {
            Mvolume = Mvolume - 0.2f * Time.deltaTime;
        }

    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay repeats every physics step while the camera is inside, so the prompt
        // returns if cleared, until alreadyPressed is set.
        if (other.CompareTag("MainCamera") == true && alreadyPressed == false)
        {
            interact = true;
            itemText.text = "Open";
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

    /// <summary>
    /// Each step moves blackout to a larger z and switches off one light group with a click, half a
    /// second apart. After the sixth, the player is disabled and the cutscene camera takes over.
    /// From press to scene load takes 22.1 seconds: 3 + 2.5 + 2 + 2 + 4 + 0.5 + 0.3 + 3.8 + 4.
    /// </summary>
    IEnumerator end()
    {
        yield return new WaitForSeconds(3f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 211.06f);
        lights1.SetActive(false);
        lightsOut.Play();
        yield return new WaitForSeconds(0.5f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 220.44f);
        lights2.SetActive(false);
        lightsOut.Play();
        yield return new WaitForSeconds(0.5f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 235.07f);
        lights3.SetActive(false);
        lightsOut.Play();
        yield return new WaitForSeconds(0.5f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 240.4f);
        lights4.SetActive(false);
        lightsOut.Play();
        yield return new WaitForSeconds(0.5f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 262.79f);
        lights5.SetActive(false);
        lightsOut.Play();
        yield return new WaitForSeconds(0.5f);
        blackout.transform.position = new Vector3(-281.72f, 6.89f, 268.25f);
        lights6.SetActive(false);
        lightsOut.Play();
        player.SetActive(false);
        cutsceneCam.SetActive(true);
        boom.Play();
        cutscene.SetTrigger("finalDoorEnc");
        flashlight.SetActive(false);
        yield return new WaitForSeconds(2f);
        fear.Play();
        yield return new WaitForSeconds(2f);
        banging.Play();
        yield return new WaitForSeconds(4f);
        banging.Play();
        yield return new WaitForSeconds(0.5f);
        instense.Play();
        yield return new WaitForSeconds(0.3f);
        kick.Play();
        jeff.SetActive(true);
        yield return new WaitForSeconds(3.8f);
        jeff.SetActive(false);
        // Pausing the global AudioListener silences audio that is still playing before the black
        // screen; the ending scene loads four seconds later.
        AudioListener.pause = true;
        blackscreen.SetActive(true);
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("[3]Ending");
    }
}
