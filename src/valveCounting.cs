/*
 * Shows ValvePiece's shared pipe count out of seven, refreshed every frame.
 */
using TMPro;
using UnityEngine;

public class ValveCounting : MonoBehaviour
{
    public TMP_Text valveCounter;
    void Start()
    {
        
    }

    void Update()
    {
        valveCounter.text = ValvePiece.ValveCounter.ToString() + "/7 Pipes";
    }
}
