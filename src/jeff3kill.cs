/*
 * Loads the "Deathscreen(3)" scene as soon as an object tagged Player is inside this trigger;
 * Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class jeff3kill : MonoBehaviour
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
            SceneManager.LoadScene("Deathscreen(3)");
        }
    }
}
