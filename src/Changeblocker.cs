using UnityEngine;

public class Changeblocker : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance. With several triggers, leaving any one of them sets it false while
    /// the player may still touch another.
    /// </summary>
    public static bool touching;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            touching = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            touching = false;
        }
    }
}
