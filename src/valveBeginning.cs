using TMPro;
using UnityEngine;

public class valveBeginning : MonoBehaviour
{
    public TMP_Text objective;
    void Start()
    {
        // Starts the scene with an empty objective line.
        objective.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
