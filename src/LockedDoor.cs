/*
 * Door that opens only once the static DeepKey.grabbed flag is set; otherwise pressing E shows a
 * timed locked message. Opening fires the door animation, turns on the thunder object, plays the
 * open sound and sets the static unlocked flag. infoText also acts as a guard: a message and its
 * hideInfo coroutine start only while infoText is empty. As a result, repeated presses within the
 * 2 s window neither stack messages nor replay the locked sound.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class LockedDoor : MonoBehaviour
{
    public bool interact;
    public bool alreadyPressed;
    public TMP_Text itemText;
    public TMP_Text infoText;
    public Animator door;
    public AudioSource open;
    public AudioSource locked;
    public GameObject thunder;
    public static bool unlocked;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
        infoText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if(interact && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused) {
            if(DeepKey.grabbed) {
                interact = false;
                itemText.text = "";
                door.SetTrigger("opening");
                alreadyPressed = true;
                thunder.SetActive(true);
                open.Play();
                unlocked = true;
                if(infoText.text == "") {
                    infoText.text = "Door Unlocked";
                    StartCoroutine(hideInfo());
                }
            }else {
                if(infoText.text == ""){
                    infoText.text = "This Door is Locked";
                    locked.Play();
                    StartCoroutine(hideInfo());
                }
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // alreadyPressed stops this from setting interact again after the door opens, because
        // OnTriggerStay would otherwise set it back on every physics step.
        if(other.CompareTag("MainCamera") && !alreadyPressed) {
            interact = true;
            itemText.text = "Open";
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("MainCamera")) {
            interact = false;
            itemText.text = "";
        }
    }
    private IEnumerator hideInfo(){
        yield return new WaitForSeconds(2f);
        infoText.text = "";
        StopCoroutine(hideInfo());
    }
}
