/*
 * Keeps a light group off from the start and switches it on only while an object tagged Player is
 * inside this trigger, turning it off again on exit.
 */
using UnityEngine;

public class GroupA_Lights : MonoBehaviour
{
    public GameObject lightsGroupA;
    void Start()
    {
        lightsGroupA.SetActive(false);
    }

    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") == true)
        {
            lightsGroupA.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") == true)
        {
            lightsGroupA.SetActive(false);
        }
    }
}
