/*
 * When the player first stays in the trigger, swaps the plate and lever for their fallen or broken
 * versions, releases Jeff and changes the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallenPlate : MonoBehaviour
{
    public GameObject plate;
    public GameObject fallenPlate;
    public GameObject lever;
    public GameObject leverBroke;
    public GameObject jeff;
    public AudioSource prevMusic;
    public AudioSource newMusic;
    public bool triggered;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        // triggered is set in the same call, so later frames skip this block.
        if (other.CompareTag("Player") && triggered == false)
        {
            plate.SetActive(false);
            fallenPlate.SetActive(true);
            lever.SetActive(false);
            leverBroke.SetActive(true);
            jeff.SetActive(true);
            StartCoroutine(fall());
            triggered = true;
        }
    }

    /// <summary>
    /// The old music stops at 1.5 s and the new one starts at 3 s, leaving 1.5 s of silence between
    /// them.
    /// </summary>
    IEnumerator fall()
    {
        yield return new WaitForSeconds(1.5f);
        prevMusic.Stop();
        yield return new WaitForSeconds(1.5f);
        newMusic.Play();
    }
}
