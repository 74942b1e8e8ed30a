/*
 * Blanks the objective, sub-objective and info text fields once, when the component starts.
 */
using TMPro;
using UnityEngine;

public class ventBeginning : MonoBehaviour
{
    public TMP_Text objective, underobjective, infoText;
    void Start()
    {
        objective.text = "";
        underobjective.text = "";
        infoText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
