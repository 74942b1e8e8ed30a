using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WindowJump : MonoBehaviour
{
    public GameObject player, cutscenePlayer;
    public Animator cutscene;
    public bool interact;
    public AudioSource flash, step, jacket;
    public TMP_Text itemText;

    void Start()
    {
        itemText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && !Pause.isPaused)
        {
            player.SetActive(false);
            cutscenePlayer.SetActive(true);
            cutscene.SetTrigger("window");
            // Moving the object far off takes its trigger out of reach, so the prompt cannot
            // return.
            gameObject.transform.position = new Vector3(9999, 9999, 9999);
            StartCoroutine(cutsceneEnd());
            interact = false;
            itemText.text = "";


            // The flash sound plays here and again at the end when Flashlight.light is false.
            if (Flashlight.light == false)
            {
                flash.Play();
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = true;
            itemText.text = "Get Inside";
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = false;
            itemText.text = "";
        }
    }

    IEnumerator cutsceneEnd()
    {
        jacket.Play();
        yield return new WaitForSeconds(3.3f);
        step.Play();
        yield return new WaitForSeconds(0.6f);
        // The player is moved while still inactive and shown only 0.1 seconds later, at 4.0
        // seconds total.
        player.transform.position = cutscenePlayer.transform.position;
        player.transform.rotation = Quaternion.Euler(0, 89.70723f, 0);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(true);
        cutscenePlayer.SetActive(false);

        if (Flashlight.light == false)
        {
            flash.Play();
        }


    }
}
