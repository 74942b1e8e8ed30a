/*
 * Toggles a pause menu on Escape by freezing Time.timeScale, pausing all audio through
 * AudioListener and freeing the cursor; ResumeGame reverses each step. isPaused is static, so it
 * can be read without a reference to this object. Escape will not pause while pauseBlocker is
 * active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject pauseBlocker;
    public static bool isPaused;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(isPaused) {
                ResumeGame();
            }else if(pauseBlocker.active == false){
                PauseGame();
            }
        }
    }

    public void PauseGame(){
        pauseMenu.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        AudioListener.pause = true;
    }
    public void ResumeGame(){
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        isPaused = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        AudioListener.pause = false;
    }
    /// <summary>
    /// Time scale and the audio pause persist across scene loads, so Quit restores both before
    /// loading the loading scene.
    /// </summary>
    public void Quit(){ 
        Time.timeScale = 1f;
        isPaused = false;
        Cursor.lockState = CursorLockMode.None;
        AudioListener.pause = false;
        SceneManager.LoadScene("Loading(1)");
    }
}
