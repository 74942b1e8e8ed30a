/*
 * Opens a plain door once: E inside the trigger plays the opening animation and sound, with no key
 * check.
 */
using UnityEngine;
using TMPro;

public class Door_A : MonoBehaviour
{
    public bool interact;
    /// <summary>
    /// Blocks OnTriggerStay from turning the prompt back on after the door has opened.
    /// </summary>
    public bool alreadyPressed;
    public TMP_Text itemText;
    public Animator door;
    public AudioSource open;
    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        // Pause.isPaused is checked so that E presses while paused are ignored.
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false)
        {
            interact = false;
            itemText.text = "";
            door.SetTrigger("opening");
            alreadyPressed = true;
            open.Play();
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
}
