/*
 * Drives the main menu: the button handlers swap which panels are active, and StartGame begins a 3
 * s fade before loading the intro scene. Update writes musicVol into the music source every frame,
 * so changing musicVol is how the volume changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public GameObject play;
    public GameObject opt;
    public GameObject creds;
    public GameObject exit;
    public GameObject back;
    public GameObject settings;
    public GameObject clickblock;
    public GameObject credits;
    public GameObject logo;
    
    public AudioSource music;
    public float musicVol;

    public bool started;

    public Animator blackfade;

    // Start is called before the first frame update
    void Start()
    {
        started = false;
    }

    void Update()
    {
        music.volume = musicVol;

        // The cursor is forced free every frame, overriding any lock left by a previous scene, and
        // visible until StartGame hides it for the fade.
        Cursor.visible = !started;
        Cursor.lockState = CursorLockMode.None;

        if(started){
            // After StartGame, musicVol drops by 1 per second; from a musicVol of 1 the music is
            // silent after one second, well before the scene loads at 3 s.
            musicVol -= 1f * Time.deltaTime;
        }

        // Holding J, T and K together loads the "dance" scene directly.
        if(Input.GetKey(KeyCode.J) && Input.GetKey(KeyCode.T) && Input.GetKey(KeyCode.K)){
            SceneManager.LoadScene("dance");
        }
    }

    public void StartGame()
    {
        blackfade.SetTrigger("fadein");
        StartCoroutine(fade());
        started = true;
        clickblock.SetActive(true);
        Cursor.visible = false;
    }

    public void Options()
    {
        play.SetActive(false);
        opt.SetActive(false);
        creds.SetActive(false);
        exit.SetActive(false);
        back.SetActive(true);
        settings.SetActive(true);
        logo.SetActive(false);
    }

    public void Credits()
    {
        play.SetActive(false);
        opt.SetActive(false);
        creds.SetActive(false);
        exit.SetActive(false);
        back.SetActive(true);
        credits.SetActive(true);
        logo.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Back turns off both the settings and the credits panels, so it returns to the main buttons
    /// from either Options or Credits.
    /// </summary>
    public void Back()
    {
        play.SetActive(true);
        opt.SetActive(true);
        creds.SetActive(true);
        exit.SetActive(true);
        back.SetActive(false);
        credits.SetActive(false);
        settings.SetActive(false);
        logo.SetActive(true);
    }

    private IEnumerator fade(){
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("[0]Intro");
    }
}
