using UnityEngine;
using System.Collections;

public class noFlashlight : MonoBehaviour
{
    public bool appeared;
    public GameObject noFLtext;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // appeared blocks a new message and coroutine until the current one has hidden itself
        // after 1 s.
        if(Input.GetKeyDown(KeyCode.F) && !appeared) {
            noFLtext.SetActive(true);
            StartCoroutine(invisible());
        }
    }


    private IEnumerator invisible(){
        appeared = true;
        yield return new WaitForSeconds(1f);
        noFLtext.SetActive(false);
        appeared = false;
        StopCoroutine(invisible());
    }
}
