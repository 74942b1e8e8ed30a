using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class loadVent : MonoBehaviour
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
    /// Waits 5 s on the loading screen, then opens the level by its exact scene name.
    /// </summary>
    private IEnumerator load(){
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene("[2]Vent");
    }
}
