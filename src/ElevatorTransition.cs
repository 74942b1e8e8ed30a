/*
 * Runs the elevator ride once when the player enters. The door closes, a barrier blocks the way
 * out and stamina is disabled, then a timed coroutine darkens the scene, stalls, shakes and blacks
 * out before loading the next scene. Update fades the rain out while stopRain is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElevatorTransition : MonoBehaviour
{
    public Animator elevatorDoor;
    public Animator shaking;
    public GameObject Barrier;
    public GameObject darkness;
    public GameObject lights;
    public GameObject blackscreen;
    public GameObject footsteps;
    public GameObject flashlight;
    public GameObject buildingAMB;
    public GameObject pauseBlocker;
    public GameObject Stamina;
    public GameObject lightEl;
    public AudioSource closing;
    public AudioSource moving;
    public AudioSource rainAMB;
    public AudioSource stuck;
    public bool triggered;
    public bool stopRain;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(stopRain == true)
        {
            // Volume drops 0.03 per second; fading starts 3 s into the ride and the scene loads at
            // 35.7 s, so it falls by about 0.98 in total.
            rainAMB.volume -= 0.03f * Time.deltaTime;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && triggered == false)
        {
            // Clears any pending open trigger so the animator does not reopen the door after
            // closing it.
            elevatorDoor.ResetTrigger("open");
            elevatorDoor.SetTrigger("close");
            Barrier.SetActive(true);
            closing.Play();
            triggered = true;
            StartCoroutine(Moving());
            Stamina.SetActive(false);
        }
    }

    /// <summary>
    /// Cumulative timeline from entry: 1 s move sound, 3 s darkness and rain fade, 11 s lights out
    /// and stuck sound, 21.7 s shake, 28.7 s blackout with the pause blocker on, 35.7 s scene load.
    /// </summary>
    IEnumerator Moving()
    {
        yield return new WaitForSeconds(1);
        moving.Play();
        yield return new WaitForSeconds(2);
        darkness.SetActive(true);
        stopRain = true;
        yield return new WaitForSeconds(8);
        lights.SetActive(false);
        stuck.Play();
        moving.Stop();
        yield return new WaitForSeconds(10.7f);
        shaking.SetTrigger("shake");
        shaking.ResetTrigger("noShake");
        yield return new WaitForSeconds(7);
        lightEl.SetActive(false);
        blackscreen.SetActive(true);
        buildingAMB.SetActive(false);
        footsteps.SetActive(false);
        flashlight.SetActive(false);
        pauseBlocker.SetActive(true);
        yield return new WaitForSeconds(7);
        // Loads by scene name, so this string must match a scene in the build settings.
        SceneManager.LoadScene("[2]Deep");
    }
}
