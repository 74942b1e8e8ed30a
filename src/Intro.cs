/*
 * Plays the opening cutscene and then loads the tutorial scene. Start clears the four HUD texts
 * and launches a timed coroutine, which runs 43 seconds before loading (11 + 2.5 + 2.5 + 3 + 24).
 * Pressing Space loads the tutorial at any point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Intro : MonoBehaviour
{
    public TMP_Text objective;
    public TMP_Text underobjective;
    public TMP_Text infoText;
    public TMP_Text itemText;
    public GameObject jeff;
    public GameObject black;
    public GameObject amb;
    public GameObject light;
    public GameObject dialogue;
    public AudioSource intense;
    void Start()
    {
        objective.text = "";
        underobjective.text = "";
        infoText.text = "";
        itemText.text = "";

        StartCoroutine(cutscene());
    }

    void Update()
    {
        // Set every frame so the cursor stays hidden for the whole intro.
        Cursor.visible = false;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("[1]Tutorial");
        }
    }

    IEnumerator cutscene()
    {
        yield return new WaitForSeconds(11f);
        intense.Play();
        yield return new WaitForSeconds(2.5f);
        jeff.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        black.SetActive(true);
        amb.SetActive(false);
        light.SetActive(false);
        intense.Stop();
        yield return new WaitForSeconds(3f);
        dialogue.SetActive(true);
        yield return new WaitForSeconds(24f);
        SceneManager.LoadScene("[1]Tutorial");
    }
}
