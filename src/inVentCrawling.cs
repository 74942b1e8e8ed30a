/*
 * Resumes the crawling sound while any movement key is held and pauses it otherwise, mirroring
 * that in the static inVent flag.
 */
using UnityEngine;

public class inVentCrawling : MonoBehaviour
{
    public AudioSource crawling;
    public static bool inVent;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {
            crawling.UnPause();
            inVent = true;
        }
        else
        {
            crawling.Pause();
            inVent = false;
        }
    }
}
