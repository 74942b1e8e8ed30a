/*
 * Loads the "Deathscreen(2)" scene as soon as an object tagged Player is inside this trigger;
 * Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class jeffCatch : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene("Deathscreen(2)");
        }
    }
}
