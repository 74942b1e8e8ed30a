/*
 * Runs an opening sequence: shows the first objective over a black screen and opaque overlay.
 * After two seconds it fades the overlay, turns the player and enables PlayerMovement. At five
 * seconds it shows a flashlight hint, and at ten it clears the text.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialBeginning : MonoBehaviour
{
    public TMP_Text objective;
    public GameObject blackscreen, player;
    public RawImage screen;
    public Color alphaS;
    public bool fading;
    void Start()
    {
        objective.text = "New Objective: \n\n Locate abandoned building and look for your brother";
        StartCoroutine(hideText());
        blackscreen.SetActive(true);
        alphaS.a = 1;
        player.transform.rotation = Quaternion.Euler(0, 152, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The colour is copied every frame, so both the fade and the later reset appear through
        // alphaS.
        screen.color = alphaS;
        if(fading && alphaS.a >= 0)
        {
            // At 0.4 per second, alpha falls from 1 to 0 in 2.5 seconds.
            alphaS.a -= 0.4f * Time.deltaTime;
        }
    }


    IEnumerator hideText()
    {
        yield return new WaitForSeconds(2f);
        fading = true;
        player.transform.rotation = Quaternion.Euler(0, 152, 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().enabled = true;
        yield return new WaitForSeconds(3f);
        objective.text = "Press F to switch Flashlight On";
        blackscreen.SetActive(false);
        yield return new WaitForSeconds(5f);
        fading = false;
        // Fading stops and the overlay is set back to opaque.
        alphaS.a = 1;
        objective.text = "";
    }
}
