/*
 * Stages the first encounter and a hold-the-door minigame. When the player enters, the player
 * object is swapped for a cutscene camera, the door is replaced by its animated copy, the player
 * is moved to a fixed pose, and jumpscare begins. That coroutine enables locking and sets Pvalue
 * to 5. While locking is active, Update drains Pvalue and each E press adds to it. After a fixed
 * wait, the coroutine checks Pvalue: at 5 or more control returns to the player, and below 5 a
 * death scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstJeffTrigger : MonoBehaviour
{
    public float Pvalue;
    public bool alreadyTriggered;
    public Animator cutscene;
    public Animator lockBar;
    public GameObject player;
    public GameObject cutsceneCam;
    public GameObject doorAnim;
    public GameObject door;
    public GameObject jeff;
    public GameObject locking;
    public GameObject FX;
    public GameObject glitch;
    public GameObject glitchPlayer;
    public GameObject gateOpen;
    public GameObject gateClose;
    public GameObject glassScare;
    public GameObject jeffGlass;
    public GameObject flashlight;
    public AudioSource suspense;
    public AudioSource doorForce;
    public AudioSource doorSlam;
    public AudioSource flashClick;
    public Slider progress;
    void Start()
    {

    }

    void Update()
    {
        // The slider mirrors Pvalue every frame; its range comes from the Slider component.
        progress.value = Pvalue;

        // Draining continues while Pvalue is at least 0, so the last frame can leave it slightly
        // below zero.
        if (locking.active == true && Pvalue >= 0)
        {
            Pvalue = Pvalue - 3.6f * Time.deltaTime;
        }

        // Presses count only while Pvalue is at most 10, so it can reach 10.6. Holding steady
        // against the 3.6 per second drain takes six presses a second (3.6 / 0.6).
        if (Input.GetKeyDown(KeyCode.E) == true && Pvalue <= 10 && Pause.isPaused == false)
        {
            Pvalue = Pvalue + 0.6f;
        }

        // The lockBar colour shows which side of the pass mark of 5 the player is on: white at 5
        // or more, red below.
        if (Pvalue >= 5)
        {
            lockBar.SetTrigger("white");
            lockBar.ResetTrigger("red");
        }
        else
        {
            lockBar.SetTrigger("red");
            lockBar.ResetTrigger("white");
        }

    }

    private void OnTriggerStay(Collider other) 
    {
        // alreadyTriggered makes this run once, even though OnTriggerStay repeats every physics
        // step.
        if (other.CompareTag("Player") == true && alreadyTriggered == false)
        {
            alreadyTriggered = true;
            player.SetActive(false);
            cutsceneCam.SetActive(true);
            cutscene.SetTrigger("1stJeff");
            cutscene.ResetTrigger("ladderClimb");
            doorAnim.SetActive(true);
            door.SetActive(false);
            jeff.SetActive(true);
            StartCoroutine(jumpscare());
            // The pose is set while the player object is disabled, so control resumes from here;
            // -413 degrees is the same heading as -53.
            player.transform.position = new Vector3(-307.155f, 2.277f, 139.608f);
            player.transform.rotation = Quaternion.Euler(0, -413, 0);
            gateOpen.SetActive(false);
            gateClose.SetActive(true);

            if (Flashlight.light == false)
	        {
	            flashClick.Play();
	        }
        }
    }

    IEnumerator jumpscare()
    {
        yield return new WaitForSeconds(0.45f);
        glitch.SetActive(true);
        glitchPlayer.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        suspense.Play();
        FX.SetActive(true);
        glitch.SetActive(false);
        glitchPlayer.SetActive(false);
        yield return new WaitForSeconds(1.65f);
        doorSlam.Play();
        yield return new WaitForSeconds(1.2f);
        doorForce.Play();
        locking.SetActive(true);
        Pvalue = 5;
        // Waits 6.3 seconds after Pvalue is set to 5; this is the window in which the player must
        // keep the value up.
        yield return new WaitForSeconds(3.3f + 3);
        // Only the value at this moment counts, so dropping below 5 earlier and recovering still
        // passes.
        if ( Pvalue >= 5)
        {
            player.SetActive(true);
            cutsceneCam.SetActive(false);
            jeff.SetActive(false);
            locking.SetActive(false);
            player.transform.position = new Vector3(-307.155f, 2.277f, 139.608f);
            player.transform.rotation = Quaternion.Euler(0, -413, 0);
            glitch.SetActive(true);
            glitchPlayer.SetActive(true);
            jeffGlass.SetActive(true);
            glassScare.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene("Deathscreen(1)");
        }
        
        // The glitch overlay shown on success goes off half a second later.
        yield return new WaitForSeconds(0.5f);
        glitch.SetActive(false);
        glitchPlayer.SetActive(false);
    }
}
