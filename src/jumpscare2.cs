/*
 * Shorter game-over jumpscare: after 1.73 s the coroutine shows the game-over and red flash
 * objects, sets mute, plays the blood sound, hides the jeff, map and other scene objects and frees
 * the cursor. The blood flash fires 0.2 s later. Once mute is set, Update lowers fearVol by 0.05
 * per second, so 0.3 reaches zero after six seconds. Retry loads "Loading(4)".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class jumpscare2 : MonoBehaviour
{
    public GameObject gameover;
    public GameObject redFlash;
    public GameObject glitch;
    public GameObject jeff;
    public GameObject map;
    public GameObject stuff;
    public AudioSource fear;
    public AudioSource blood;
    public float fearVol;
    public bool mute;
    public Animator bloodAnim;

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
        SceneManager.LoadScene("Loading(4)");
    }

    public void Menu(){
        SceneManager.LoadScene("Loading(1)");
    }

    private IEnumerator scare(){
        yield return new WaitForSeconds(1.73f);
        gameover.SetActive(true);
        redFlash.SetActive(true);
        mute = true;
        blood.Play();
        glitch.SetActive(false);
        Cursor.visible = true;
        jeff.SetActive(false);
        map.SetActive(false);
        stuff.SetActive(false);
        Cursor.lockState = CursorLockMode.None;
        yield return new WaitForSeconds(0.2f);
        bloodAnim.SetTrigger("flash");
    }
}
