using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    public GameObject player;
    public Transform enemylocation;
    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The target's height is replaced with the enemy's own, so the enemy turns only around the
        // vertical axis and never tilts.
        Vector3 targetPosition = target.position;
        targetPosition.y = enemylocation.position.y;
        enemylocation.LookAt(targetPosition);
    }
}
