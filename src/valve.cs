/*
 * Places a pickup valve at one of three fixed spots and shows a Valve prompt while the camera is
 * in its trigger. When E is pressed and the game is not paused, it moves the valve away, sets the
 * static grabbed flag read by ValvePiece and swaps the lockedDoor and blockedDoor objects.
 */
using TMPro;
using UnityEngine;

public class Valve : MonoBehaviour
{
    public bool interact;
    public static bool grabbed;

    public AudioSource pickup;
    public TMP_Text itemText;
    public int Vposition;
    public GameObject valve, lockedDoor, blockedDoor;
    void Start()
    {
        // grabbed is static, so it is reset here each time this component starts.
        grabbed = false;
        itemText.text = "";
        // Integer Random.Range excludes its upper bound, giving 1, 2 or 3.
        Vposition = Random.Range(1, 4);

        if(Vposition == 1)
        {
            gameObject.transform.position = new Vector3(-249.71327f, 2.0256355f, 119.26089f);
        }

        if (Vposition == 2)
        {
            gameObject.transform.position = new Vector3(-249.805f, 2.612f, 123.556f);
        }

        if (Vposition == 3)
        {
            gameObject.transform.position = new Vector3(-249.531f, 2.016f, 113.382f);
        }

        if (Vposition == 4)
        {
            gameObject.transform.position = new Vector3(-249.531f, 2.016f, 113.382f);
        }
    }

    void Update()
    {
        if(interact == true && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused)
        {
           
            interact = false;
            itemText.text = "";
            // Moving the valve far off takes its trigger out of the camera's reach while the
            // object stays active.
            gameObject.transform.position = new Vector3(9999, 9999, 9999);
            grabbed = true;
            pickup.Play();
            lockedDoor.SetActive(false);
            blockedDoor.SetActive(true);
        }
    }

    /// <summary>
    /// This runs on every physics step of overlap, re-asserting the prompt.
    /// </summary>
    void OnTriggerStay (Collider other)
    {
        if(other.CompareTag("MainCamera"))
        {
            interact = true;
            itemText.text = "Valve";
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
}
