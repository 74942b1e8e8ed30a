/*
 * Game-over jumpscare: after 1.2 s it hides the jeff object, shows the game-over and red flash
 * objects, plays the blood sound, sets mute to start the fear fade and fires the camera's "end"
 * trigger. The blood flash and the cursor release follow 0.28 s later, so the cursor stays hidden
 * until then. Once mute is set, fearVol falls 0.05 per second. Retry loads "Loading(3)".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class jumpscare3 : MonoBehaviour
{
    public GameObject jeff;
    public GameObject gameover;
    public GameObject redFlash;
    public GameObject glitch;
    public AudioSource fear;
    public AudioSource blood;
    public float fearVol;
    public bool mute;
    public Animator cam;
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
        SceneManager.LoadScene("Loading(3)");
    }

    public void Menu(){
        SceneManager.LoadScene("Loading(1)");
    }

    private IEnumerator scare(){
        yield return new WaitForSeconds(1.2f);
        jeff.SetActive(false);
        gameover.SetActive(true);
        redFlash.SetActive(true);
        mute = true;
        blood.Play();
        cam.SetTrigger("end");
        glitch.SetActive(false);
        yield return new WaitForSeconds(0.28f);
        bloodAnim.SetTrigger("flash");
        Cursor.visible = true;
	    Cursor.lockState = CursorLockMode.None;
    }
}
