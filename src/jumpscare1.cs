/*
 * Game-over scene with a timed jumpscare. A coroutine plays the cut, cutting and banging sounds,
 * and at 4.3 s (0.15+0.15+1.8+2.2) opens the door and shows the jeff object. At 5.95 s it shows
 * the game-over objects, hides the scene objects and frees the cursor, then fires the blood flash
 * 0.2 s later. Update writes fearVol into the fear source every frame; once mute is set, fearVol
 * falls 0.05 per second, from 0.3 to silence in six seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class jumpscare1 : MonoBehaviour
{
    public GameObject gameover;
    public GameObject redFlash;
    public GameObject glitch;
    public GameObject jeff;
    public GameObject map;
    public GameObject stuff;
    public GameObject doorOBJ;
    public GameObject bloodSplat;
    public AudioSource fear;
    public AudioSource blood;
    public AudioSource openSound;
    public AudioSource cut;
    public AudioSource banging;
    public AudioSource step;
    public AudioSource cutting;
    public float fearVol;
    public bool mute;
    public Animator bloodAnim;
    public Animator door;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(scare());

        fearVol = 0.3f;

        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        fear.volume = fearVol;
        if(mute) {
            fearVol -= 0.05f * Time.deltaTime;
        }
    }
    public void Retry(){
        SceneManager.LoadScene("Loading(2)");
    }

    public void Menu(){
        SceneManager.LoadScene("Loading(1)");
    }

    private IEnumerator scare(){
        yield return new WaitForSeconds(0.15f);
        glitch.SetActive(false);
        cut.Play();
        bloodSplat.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        cutting.Play();
        banging.Play();
        yield return new WaitForSeconds(1.8f);
        step.Play();
        yield return new WaitForSeconds(2.2f);
        door.SetTrigger("open");
        openSound.Play();
        jeff.SetActive(true);
        yield return new WaitForSeconds(1.65f);
        gameover.SetActive(true);
        redFlash.SetActive(true);
        mute = true;
        blood.Play();
        glitch.SetActive(false);
        Cursor.visible = true;
        jeff.SetActive(false);
        map.SetActive(false);
        stuff.SetActive(false);
        doorOBJ.SetActive(false);
        bloodSplat.SetActive(false);
        // The cursor is unlocked only once the game-over objects are shown, so the pointer is
        // usable on that screen.
        Cursor.lockState = CursorLockMode.None;
        yield return new WaitForSeconds(0.2f);
        bloodAnim.SetTrigger("flash");
    }
}
