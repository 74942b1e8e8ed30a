/*
 * Sets the static inside flag the first time the player stays in the trigger and clears it
 * whenever the player leaves. The per-instance triggered flag keeps it from being set again.
 */
using UnityEngine;

public class WindowJumpscare : MonoBehaviour
{
    public static bool inside;
    public bool triggered;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Player") && triggered == false)
        {
            inside = true;
            triggered = true;
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            inside = false;    
        }
    }
}
