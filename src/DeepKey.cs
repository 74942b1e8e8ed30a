/*
 * Places the keys at one of several fixed spots picked at random in Start. While the main camera
 * is in the trigger, E picks them up: this sets the static grabbed flag, enables jeffTrigger and,
 * after a random delay, activates fallingObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DeepKey : MonoBehaviour
{
    public bool interact;
    public static bool grabbed;
    public AudioSource pickup;
    public TMP_Text itemText;
    /// <summary>
    /// Chooses which of the hard-coded spots the keys start at; 4 and 9 both map to the same
    /// coordinates.
    /// </summary>
    public int Kposition;
    /// <summary>
    /// Delay in seconds before the falling object appears, drawn from 0.5 to 1.2; for example, 0.8
    /// makes it appear 0.8 s after the pickup.
    /// </summary>
    public float rng;
    public GameObject jeffTrigger;
    public GameObject fallingObject;

    // Start is called before the first frame update
    void Start()
    {
        grabbed = false;
        itemText.text = "";
        // The integer overload of Random.Range excludes its upper bound, so this returns 1 through
        // 9.
        Kposition = UnityEngine.Random.Range(1, 10);
        rng = UnityEngine.Random.Range(0.5f, 1.2f);
        if (Kposition == 1)
        {
            gameObject.transform.position = new Vector3(-317.513f, 1.638f, 179.065f);
        }
        if (Kposition == 2) 
        {
            gameObject.transform.position = new Vector3(-321.57f, 2.361f, 176.254f);
        }
        if (Kposition == 3)
        {
            gameObject.transform.position = new Vector3(-321.75f, 1.278f, 173.199f);
        }
        if (Kposition == 8) //--------encore right
        {
            gameObject.transform.position = new Vector3(-295.05f, 2.36f, 174.45f);
        }
        if (Kposition == 5)
        {
            gameObject.transform.position = new Vector3(-294.03f, 1.28f, 169f);
        }
        if (Kposition == 6)
        {
            gameObject.transform.position = new Vector3(-296.123f, 1.652f, 164.179f);
        }
        //---------encore left
        if (Kposition == 7)
        {
            gameObject.transform.position = new Vector3(-295.051f, 2.392f, 195.759f);
        }
        if (Kposition == 4)
        {
            gameObject.transform.position = new Vector3(-298.137f, 2.374f, 200.632f);
        }
        if(Kposition == 9)
        {
            gameObject.transform.position = new Vector3(-298.137f, 2.374f, 200.632f);
        }
        if (Kposition == 10)
        {
            gameObject.transform.position = new Vector3(-298.137f, 2.374f, 200.632f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (interact == true && Input.GetKeyDown(KeyCode.E) && Pause.isPaused == false)
        {
            interact = false;
            itemText.text = "";
            gameObject.transform.position = new Vector3(9999, 9999, 9999);
            grabbed = true;
            pickup.Play();
            // Pickup immediately arms the chase trigger, while the falling object waits for the
            // coroutine.
            jeffTrigger.SetActive(true);
            StartCoroutine(fall());
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = true;
            itemText.text = "Keys";
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            interact = false;
            itemText.text = "";
        }
    }

    IEnumerator fall()
    {
        yield return new WaitForSeconds(rng);
        fallingObject.SetActive(true);
    }
}
