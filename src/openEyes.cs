/*
 * Scripted ending that runs 22 s: the scare sound and music start at 5 s; at 11 s the music stops
 * and the black screen shows. At 12 s the text appears and the gotosleep sound starts. The
 * ambience and lights go off at 21 s, and the Credits scene loads at 22 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class openEyes : MonoBehaviour
{
    public AudioSource scare;
    public AudioSource music;
    public AudioSource gotosleep;
    public GameObject blackscreen;
    public GameObject text;
    public GameObject amb;
    public GameObject lights;
    public float leftear;
    public bool goLeft;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(openeyes());
        leftear = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Once goLeft is set, leftear falls 0.5 per second and keeps falling past -1. panStereo
        // only spans -1 to 1, so the sound reaches full left after 2 s.
        gotosleep.panStereo = leftear;
        if(goLeft) {
            leftear -= 0.5f * Time.deltaTime;
        }
    }

    private IEnumerator openeyes(){
        yield return new WaitForSeconds(5f);
        scare.Play();
        music.Play();
        yield return new WaitForSeconds(6f);
        music.Stop();
        blackscreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        text.SetActive(true);
        goLeft = true;
        gotosleep.Play();
        yield return new WaitForSeconds(9f);
        amb.SetActive(false);
        lights.SetActive(false);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Credits");
    }
}
