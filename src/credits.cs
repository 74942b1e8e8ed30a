using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class credits : MonoBehaviour //this script is responsible for level restart after credit ending the game
{
    public AudioSource music;
    public float musicVol;
    public bool start;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Credits());
        // The first wait is 33 seconds, so setting the volume after starting the coroutine still
        // happens before any fade.
        musicVol = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        Cursor.visible = false; //cursor disappears again
        music.volume = musicVol;
        if (start == true)
        {
            // At 0.1 per second, 0.3 reaches zero in about 3 seconds, matching the wait before the
            // scene load. AudioSource clamps values below zero.
            musicVol -= 0.1f * Time.deltaTime; //lowers music volume
        }
    }

    IEnumerator Credits()
    {
        yield return new WaitForSeconds(33); //song end
        start = true;
        yield return new WaitForSeconds(3); //before afterCredits scene comes in
        SceneManager.LoadScene("[4]AfterCredits");
    }
}
