using UnityEngine;

public class rackTrigger : MonoBehaviour
{
    public Animator rack;
    public bool triggered;
    public AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay(Collider other)
    {
        // triggered makes the fall fire only once. This matters because OnTriggerStay runs every
        // physics step while the player is inside.
        if(triggered == false && other.CompareTag("Player")) {
            rack.SetTrigger("fall");
            triggered = true;
            sound.Play();
        }
    }
}
