/*
 * Closes the final door behind the player once and sets the static closed flag, which Bobbing
 * reads to stop running animations. A short coroutine then plays the slam, hides Jeff, and plays
 * knocking and new music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class finalDoorClose : MonoBehaviour
{
    public GameObject jeff;
    public GameObject block;
    public AudioSource doorClose;
    public AudioSource music;
    public AudioSource afterMusic;
    public AudioSource knocking;
    public AudioSource fireSFX;
    public Animator door;
    public bool triggered;
    /// <summary>
    /// Static so Bobbing can read it; both this class and Bobbing clear it in Start.
    /// </summary>
    public static bool closed;
    // Start is called before the first frame update
    void Start()
    {
        closed = false; //shift button is allowed
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && triggered == false)
        {
            triggered = true;
            block.SetActive(true);
            door.SetTrigger("close");
            StartCoroutine(closing());
            closed = true; //shift prohibited
            fireSFX.Stop();
        }
    }
    /// <summary>
    /// Timeline after the trigger: 0.15 s slam and Jeff hidden, 1.15 s knocking, 2.15 s afterMusic.
    /// </summary>
    IEnumerator closing()
    {
        yield return new WaitForSeconds(0.15f);
        doorClose.Play();
        jeff.SetActive(false);
        yield return new WaitForSeconds(1f);
        knocking.Play();
        yield return new WaitForSeconds(1f);
        afterMusic.Play();
    }
}
