/*
 * Starts the scene with a wake-up cutscene: the UI is hidden, the cutscene animator is triggered,
 * and after 6.3 seconds control goes back to the player camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DeepBeginning : MonoBehaviour
{
    public GameObject player;
    public GameObject cutsceneCam;
    public GameObject crosshair;
    public GameObject blink;
    public GameObject valveCounter;
    public Animator cutscene;
    public TMP_Text objective;
    public TMP_Text infoText;

    // Start is called before the first frame update
    void Start()
    {
        objective.text = "";
        infoText.text = "";
        StartCoroutine(wakeup());
        // This pose is set here and again once the wait ends, so the player ends up in the same
        // place however long the cutscene runs.
        player.transform.position = new Vector3(-252.287f, 2.23f, 35.88f);
        player.transform.rotation = Quaternion.Euler(359.616f, 262.93304f, 0);
        cutscene.SetTrigger("wakeup");
        crosshair.SetActive(false);
        blink.SetActive(true);
        Cursor.visible = false;
        valveCounter.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator wakeup()
    {
        // The wait is tied to the cutscene animation; if it ends too early, the player camera
        // takes over while the cutscene is still playing.
        yield return new WaitForSeconds(6.3f);
        player.SetActive(true);
        cutsceneCam.SetActive(false);
        crosshair.SetActive(true);
        // Reapplied after SetActive, so the player stands at this exact pose when control returns.
        player.transform.position = new Vector3(-252.287f, 2.23f, 35.88f);
        player.transform.rotation = Quaternion.Euler(359.616f, 262.93304f, 0);
    }
}
