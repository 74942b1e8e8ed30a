/*
 * After the credits, plays a paper sound at 13 s and three grass steps at 30, 31 and 32 s, then
 * returns to the main menu at 36 s. Update hides the cursor again on every frame for the whole
 * wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class postCredits : MonoBehaviour
{
    public AudioSource paper;
    public AudioSource grassStep1;
    public AudioSource grassStep2;
    public AudioSource grassStep3;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(end());
    }

    // Update is called once per frame
    void Update()
    {
        Cursor.visible = false;
    }

    private IEnumerator end(){
        yield return new WaitForSeconds(13f);
        paper.Play();
        yield return new WaitForSeconds(17f);
        grassStep1.Play();
        yield return new WaitForSeconds(1f);
        grassStep2.Play();
        yield return new WaitForSeconds(1f);
        grassStep3.Play();
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("Main_Menu");
    }
}
