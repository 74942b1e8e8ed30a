/*
 * Holds the static ValveConnected flag that ValvePiece sets, clears and resets.
 */
using UnityEngine;

public class ValveConnector : MonoBehaviour
{
    public static bool ValveConnected;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
