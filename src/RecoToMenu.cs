using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class RecoToMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Menu());
    }

    // Update is called once per frame
    void Update()
    {
        // Any key skips to the menu. Otherwise the menu loads by itself after 7 s.
        if(Input.anyKey) {
            SceneManager.LoadScene("Main_Menu");
        }
    }

    private IEnumerator Menu(){
        yield return new WaitForSeconds(7f);
        SceneManager.LoadScene("Main_Menu");
    }
}
