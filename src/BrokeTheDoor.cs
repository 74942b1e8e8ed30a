using UnityEngine;

public class BrokeTheDoor : MonoBehaviour
{
    public GameObject jeff;
    public GameObject door;
    public GameObject brokenDoor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs on every physics step while the player stays inside. Repeating the same SetActive calls
    /// keeps the same end state.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            jeff.SetActive(false);
            door.SetActive(false);
            brokenDoor.SetActive(true);
        }
    }
}
