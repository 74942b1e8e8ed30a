using UnityEngine;

public class chainVisibility : MonoBehaviour
{
    public GameObject flashlight;
    public GameObject chains;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The chains follow the flashlight object's own active flag every frame, so they show only
        // while it is on.
        if(flashlight.active == true)
        {
            chains.SetActive(true);
        }
        else
        {
            chains.SetActive(false);
        }
    }
}
