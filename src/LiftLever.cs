/*
 * One-shot lever: pressing E while the main camera is in the trigger and the game isn't paused
 * plays the pull sound and animation, fires "lift" on the plate animator and plays the lifting
 * sound. The pushed flag blocks a second pull and keeps the prompt from showing on later entries.
 */
using UnityEngine;
using TMPro;

public class LiftLever : MonoBehaviour
{
    public bool interact;
    public bool pushed;
    public TMP_Text itemText;
    public GameObject lever;
    public AudioSource pull;
    public AudioSource lifting;
    public Animator LeverAnim;
    public Animator plate;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if(interact && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused && !pushed) {
            pushed = true;
            pull.Play();
            itemText.text = "";
            LeverAnim.SetTrigger("pull");
            plate.SetTrigger("lift");
            lifting.Play();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("MainCamera") && !pushed) {
            interact = true;
            itemText.text = "Lift";
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("MainCamera")) {
            interact = false;
            itemText.text = "";
        }
    }
}
