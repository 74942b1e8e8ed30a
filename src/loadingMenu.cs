using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class loadingMenu : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(load());

        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Waits 2 s, then loads the main menu by its exact scene name.
    /// </summary>
    private IEnumerator load(){
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Main_Menu");
    }
}
