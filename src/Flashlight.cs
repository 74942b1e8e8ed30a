/*
 * Toggles the flashlight object with F when the game is not paused and publishes its state in the
 * static light flag, which the enemy and trigger scripts read.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
    public static bool light;
    public GameObject flashlight;
    public AudioSource sound;
    void Start()
    {
        // Reset here because a static value outlives a scene reload.
        light = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && Pause.isPaused == false)
        {
            light = !light;

            if (light == false)
            {
                flashlight.SetActive(false);
                sound.Play();
            }

            if (light == true)
            {
                flashlight.SetActive(true);
                sound.Play();
            }
        }
    }
}
