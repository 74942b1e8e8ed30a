/*
 * Rerolls the roaming target when this object enters a trigger tagged RandomPosition. It draws a
 * new index, hands it to JeffMovement on the same GameObject and moves the randomPos marker to the
 * matching fixed point right away. Start and Update do nothing.
 */
using UnityEngine;

public class JeffTouchTrigger : MonoBehaviour
{
    public int posRNG;
    public Transform randomPos;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("RandomPosition"))
        {
            posRNG = Random.Range(1, 8);
            // JeffMovement moves the marker from its own posRNG every frame, so it takes this pick.
            GetComponent<JeffMovement>().posRNG = posRNG;
            // This table matches JeffMovement's, so both scripts put the marker at the same point
            // for a given index and the two writes agree.
            if (posRNG == 1)
            {
                randomPos.transform.position = new Vector3(-283.19f, 1.95f, 82.06f);
            }

            if (posRNG == 2)
            {
                randomPos.transform.position = new Vector3(-297.95f, 1.95f, 76.52f);
            }

            if (posRNG == 3)
            {
                randomPos.transform.position = new Vector3(-287.49f, 1.95f, 103.31f);
            }

            if (posRNG == 4)
            {
                randomPos.transform.position = new Vector3(-305.25f, 1.95f, 113.10f);
            }

            if (posRNG == 5)
            {
                randomPos.transform.position = new Vector3(-318.93f, 1.95f, 92f);
            }

            if (posRNG == 6)
            {
                randomPos.transform.position = new Vector3(-312.79f, 1.95f, 64.73f);
            }

            if (posRNG == 7)
            {
                randomPos.transform.position = new Vector3(-301.68f, 1.95f, 89.44f);
            }

            if (posRNG == 8)
            {
                randomPos.transform.position = new Vector3(-318.93f, 1.95f, 92f);
            }
        }
    }
}
