/*
 * Runs a one-time ladder climb: while the main camera is inside this trigger, pressing E (unless
 * paused) hides the player and the stamina object, turns on the cutscene camera, fires the climb
 * animation and starts a coroutine that hands control to a separate vent player object. The
 * climbed flag stops both a second climb and the prompt from coming back.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class Ladder : MonoBehaviour
{
    public bool interact;
    public bool climbed;
    public TMP_Text itemText;
    public GameObject player;
    public GameObject cutsceneCam;
    public GameObject ventPlayer;
    public GameObject stamina;
    public GameObject flashlight;
    public GameObject flashlightCam;

    public Animator cutscene;

    public AudioSource ventStep;
    public AudioSource climbSound;
    public AudioSource flashClick;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if(interact && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused && !climbed) {
            cutsceneCam.SetActive(true);
            climbed = true;
            itemText.text = "";
            // Clearing "1stJeff" right after firing the climb trigger drops any pending request
            // for that trigger, so it cannot fire during the climb.
            cutscene.SetTrigger("ladderClimb");
            cutscene.ResetTrigger("1stJeff");
            player.SetActive(false);
            interact = false;
            StartCoroutine(climbing());
            stamina.SetActive(false);
            if(Flashlight.light){
                flashClick.Play();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("MainCamera") && !climbed) {
            interact = true;
            itemText.text = "Climb";
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("MainCamera")) {
            interact = false;
            itemText.text = "";
        }
    }

    /// <summary>
    /// The sequence takes six seconds: the climb sound plays at 1 s, the vent step at 4 s, and at 6
    /// s the cutscene camera goes off and the vent player comes on. The rotation is set again after
    /// activation so the object has that facing when it first becomes active.
    /// </summary>
    private IEnumerator climbing(){
        ventPlayer.transform.rotation = Quaternion.Euler(0f, 181.05061f, 359.948f);

        yield return new WaitForSeconds(1f);
        climbSound.Play();
        yield return new WaitForSeconds(3f);
        ventStep.Play();
        yield return new WaitForSeconds(2f);
        cutsceneCam.SetActive(false);
        ventPlayer.SetActive(true);
        ventPlayer.transform.rotation = Quaternion.Euler(0f, 181.05061f, 359.948f);
    }
}
