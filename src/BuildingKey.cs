/*
 * Shows a pickup prompt while the main camera is in the trigger, and on E sets the static grabbed
 * flag that BuildingDoor checks.
 */
using UnityEngine;
using TMPro;

public class BuildingKey : MonoBehaviour
{
    public bool interact;
    public static bool grabbed;
    public AudioSource pickup;
    public TMP_Text itemText;

    // Start is called before the first frame update
    void Start()
    {
        itemText.text = "";
        // Reset here because the static value would otherwise carry over from an earlier run of
        // the scene.
        grabbed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false)
        {
            interact = false;
            itemText.text = "";
            // The key is hidden by moving it far away rather than by deactivating the object.
            gameObject.transform.position = new Vector3(9999, 9999, 9999);
            grabbed = true;
            pickup.Play();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = true;
            itemText.text = "Entrance Key";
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
