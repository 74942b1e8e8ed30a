using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class NoticeToReco : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Menu());
    }

    // Update is called once per frame
    void Update()
    {
        // Any key skips ahead. Otherwise the scene moves on by itself after 5.5 s.
        if(Input.anyKey) {
            SceneManager.LoadScene("Recommend");
        }
    }

    /// <summary>
    /// Automatic advance after 5.5 s if no key is pressed.
    /// </summary>
    private IEnumerator Menu(){
        yield return new WaitForSeconds(5.5f);
        SceneManager.LoadScene("Recommend");
    }
}
