/*
 * Starts the fire sequence the first time the player enters this trigger: it enables the enemy and
 * effect objects, plays music, opens the door and sets the static fireActive flag. Update then
 * fades the fire sound in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class jeffFallTrigger : MonoBehaviour
{
    public GameObject jeff;
    public GameObject fire;
    public GameObject danger;
    public GameObject jtkFX;
    public GameObject jtkFX2;
    public GameObject fireAMB;
    public AudioSource music;
    public AudioSource fireSFX;
    public bool triggered;
    public static bool fireActive;
    public float fVolume;
    public Animator door;
    void Start()
    {
        fVolume = 0;
        fireActive = false;
    }

    void Update()
    {
        fireSFX.volume = fVolume;

        // Volume rises 0.1 per second and stops once above 0.2, reaching that level about two
        // seconds after the trigger.
        if (fireActive == true && fVolume <= 0.2f)
        {
            fVolume = fVolume + 0.1f * Time.deltaTime;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // triggered limits this to one run, since OnTriggerStay repeats every physics step.
        if (other.CompareTag("Player") && triggered == false)
        {
            jeff.SetActive(true);
            music.Play();
            triggered = true;
            door.SetTrigger("opening");
            fire.SetActive(true);
            danger.SetActive(true);
            jtkFX.SetActive(true);
            jtkFX2.SetActive(true);
            // Static flag, set here and cleared in Start.
            fireActive = true;
            fireAMB.SetActive(true);
        }
    }

}
