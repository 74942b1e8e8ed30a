/*
 * Plays the ending cutscene as one timed coroutine started in Start, switching objects, the screen
 * fade and global audio pause on a schedule. Jeff appears and walks to target by NavMeshAgent, the
 * screen flickers black while sound is paused, the parents appear, and the scene ends with a
 * shake, Jeff in bed and the door swapped to open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Ending : MonoBehaviour
{
    public TMP_Text objective;
    public TMP_Text underobjective;
    public TMP_Text infoText;
    public TMP_Text itemText;
    public GameObject jeff;
    public GameObject blackscreen;
    public GameObject parents;
    public GameObject amb;
    public GameObject blink;
    public GameObject jeffBed;
    public GameObject doorClosed;
    public GameObject doorOpened;
    public UnityEngine.AI.NavMeshAgent ai;
    public Transform target;
    public Animator cutsceneCam;
    public AudioSource sitBed;
    public AudioSource shock;
    // Start is called before the first frame update
    void Start()
    {
        objective.text = "";
        underobjective.text = "";
        infoText.text = "";
        itemText.text = "";
        StartCoroutine(cutscene());
        // AudioListener.pause is global and persists across scenes, so it is cleared in case a
        // previous scene left it on.
        AudioListener.pause = false; //sound allowed
    }

    // Update is called once per frame
    void Update()
    {
        // Hidden every frame so the cursor stays hidden even if something else shows it.
        Cursor.visible = false;
    }

    /// <summary>
    /// Cumulative timeline: 9 s Jeff walks, 14.5 s black with audio paused, 16 s visible, 21 s
    /// black, 22 s audio back and parents shown, 25 s visible, 25.5 s shock, 38 s blink, 40 s shake
    /// and door swap, 41 s sit sound.
    /// </summary>
    IEnumerator cutscene()
    {
        yield return new WaitForSeconds(9f);
        jeff.SetActive(true);
        ai.destination = target.position;
        yield return new WaitForSeconds(5.5f);
        // For the next 7.5 s, every AudioSource not set to ignore listener pause stays silent.
        AudioListener.pause = true; //sound editing
        blackscreen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        blackscreen.SetActive(false);
        yield return new WaitForSeconds(5f);
        blackscreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioListener.pause = false; //sound back to normal
        // The ambience object is off for the 3 s the parents appear, then turned back on.
        amb.SetActive(false);
        parents.SetActive(true);
        yield return new WaitForSeconds(3f);
        amb.SetActive(true);
        blackscreen.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        shock.Play();
        yield return new WaitForSeconds(12.5f);
        blink.SetActive(true);
        yield return new WaitForSeconds(2f);
        cutsceneCam.SetTrigger("shake");
        jeffBed.SetActive(true);
        doorClosed.SetActive(false);
        doorOpened.SetActive(true);
        yield return new WaitForSeconds(1);
        sitBed.Play();
    }
}
