/*
 * Places a lever pickup at one of a fixed set of scene positions chosen at random on load, and
 * lets the player take it with E while the main camera stays in its trigger. Taking it moves this
 * object far away instead of destroying it, and sets the static grabbed flag. Because the flag is
 * static it outlives this object, so Start resets it each time the scene loads.
 */
using UnityEngine;
using TMPro;

public class Lever1 : MonoBehaviour
{
    public bool interact;
    public static bool grabbed;
    public AudioSource pickup;
    public TMP_Text itemText;
    public int Lposition;
    public GameObject lever;

    // Start is called before the first frame update
    void Start()
    {
        grabbed = false;
        itemText.text = "";

        // The integer overload of Random.Range excludes its upper bound, so Lposition is 1 to 17.
        // Each value moves the lever object to one hard-coded point; for example, 13 puts it at
        // (-283.777, 1.458, 48.057).
        Lposition = Random.Range(1, 18);
        if(Lposition == 1) {
            lever.transform.position = new Vector3(-292.671f, 2.42f, 48.338f);
        }
        if(Lposition == 2) {
            lever.transform.position = new Vector3(-295.823f, 2.408f, 48.639f);
        }
        if(Lposition == 3) {
            lever.transform.position = new Vector3(-293.737f, 1.319f, 48.685f);
        }
        if(Lposition == 4) {
            lever.transform.position = new Vector3(-295.324f, 1.313f, 48.11f);
        }
        if(Lposition == 5) {
            lever.transform.position = new Vector3(-298.503f, 2.41f, 48.255f);
        }
        if(Lposition == 6) {
            lever.transform.position = new Vector3(-298.775f, 3.514f, 47.905f);
        }
        if(Lposition == 7) {
            lever.transform.position = new Vector3(-297.728f, 1.336f, 47.892f);
        }
        if(Lposition == 8) {
            lever.transform.position = new Vector3(-295.07f, 2.421f, 43.913f);
        }
        if(Lposition == 9) {
            lever.transform.position = new Vector3(-295.36f, 1.322f, 43.87f);
        }
        if(Lposition == 10) {
            lever.transform.position = new Vector3(-292.671f, 2.42f, 48.338f);
        }
        if(Lposition == 11) {
            lever.transform.position = new Vector3(-292.99f, 2.406f, 43.624f);
        }
        if(Lposition == 12) {
            lever.transform.position = new Vector3(-292.806f, 1.311f, 44.335f);
        }
        if(Lposition == 13) {
            lever.transform.position = new Vector3(-283.777f, 1.458f, 48.057f);
        }
        if(Lposition == 14) {
            lever.transform.position = new Vector3(-276.879f, 1.444f, 48.892f);
        }
        if(Lposition == 15) {
            lever.transform.position = new Vector3(-270.736f, 1.125f, 48.307f);
        }
        if(Lposition == 16) {
            lever.transform.position = new Vector3(-270.959f, 1.3f, 45.44f);
        }
        if(Lposition == 17) {
            lever.transform.position = new Vector3(-271.407f, 2.399f, 44.247f);
        }
        if(Lposition == 18) {
            lever.transform.position = new Vector3(-271.407f, 2.399f, 44.247f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(interact && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused) {
            interact = false;
            itemText.text = "";
            // This moves the object this script is on, not necessarily the lever field positioned
            // in Start. Sending it to 9999 on every axis takes its trigger out of the player's
            // reach, so OnTriggerStay stops setting interact again.
            gameObject.transform.position = new Vector3(9999f, 9999f, 9999f);
            grabbed = true;
            pickup.Play();
        }
    }
    /// <summary>
    /// OnTriggerStay runs on every physics step the camera is inside, so interact and the prompt
    /// are set again each step for as long as it stays.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("MainCamera")) {
            interact = true;
            itemText.text = "Lever";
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
