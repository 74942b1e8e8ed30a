/*
 * Publishes in the static inArea flag whether the player is inside this trigger volume;
 * JeffMovement reads it to decide whether being seen starts a chase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class jeffArea : MonoBehaviour
{
    public static bool inArea;
    void Start()
    {
        inArea = false;
    }

    void Update()
    {
        
    }
    
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inArea = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inArea = false;
        }
    }
}
