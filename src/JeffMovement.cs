/*
 * Steers the enemy's NavMeshAgent between chasing the player and roaming to a marker. Each frame,
 * a raycast toward the player and the static flags Flashlight.light, jeffArea.inArea and
 * ValvePiece.attacking decide aggressive. That flag then sets the destination, speed, animation
 * trigger, footstep volumes and chase music. A timer moves the randomPos marker among fixed points
 * every few seconds, and JeffTouchTrigger rerolls it on touching a RandomPosition trigger.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class JeffMovement : MonoBehaviour
{
    public NavMeshAgent ai;
    private Vector3 dest;
    public Transform player;
    public Transform randomPos;
    public int posRNG;
    /// <summary>
    /// Int Random.Range(3, 9) gives a wait of 3 to 8 seconds before the next marker move.
    /// </summary>
    public int posChangeRNG;
    public float posTimer;
    public float sightDistance;
    /// <summary>
    /// stopSight is a grace value: being seen sets it to 5, and with the flashlight off it falls 4
    /// per second, so aggression ends about 1.2 seconds later ((5 - 0.1) / 4).
    /// </summary>
    public float stopSight;
    public AudioSource walking;
    public AudioSource running;
    public AudioSource chaseMusic;
    public Animator jeffAnim;
    public bool aggressive;
    public bool stop;
    public bool musicPlayed;
    public bool spottedFirstTime;
    public Vector3 raycastOffset;
    private Vector3 previousPos;
    public float currentSpeed;
    public GameObject spotted;
    void Start()
    {
        posRNG = Random.Range(1, 8);
        posChangeRNG = Random.Range(3, 9);
    }

    void Update()
    {
        Vector3 direction = (player.position - transform.position).normalized;
        RaycastHit Hit;

        // Only counts when the flashlight is on and the first hit within sightDistance is the
        // player, so a wall in between blocks sight.
        if (Physics.Raycast(transform.position + raycastOffset, direction, out Hit, sightDistance) && Hit.collider.CompareTag("Player") && Flashlight.light == true)
        {
            // Being seen outside jeffArea clears aggression at once, even during a chase.
            if (jeffArea.inArea == true)
            {
                aggressive = true;
                stopSight = 5f;
            }
            else
            {
                aggressive = false;
                stopSight = 0f;
            }

        }

        // With the flashlight on but out of sight, stopSight does not decay, so an ongoing chase
        // continues.
        if (Flashlight.light == false)
        {
            stopSight = stopSight - 4f * Time.deltaTime;

            if (stopSight <= 0.1f && ValvePiece.attacking == false)
            {
                aggressive = false;
                stopSight = 0;
            }
            
        }

        // ValvePiece.attacking overrides the checks above and keeps the chase going.
        if (ValvePiece.attacking == true)
        {
            aggressive = true;
            stopSight = 5f;
        }

        // Speed comes from the actual position change since the last frame, not the agent's
        // velocity; it picks walk or idle animation.
        Vector3 velocity = transform.position - previousPos;
        currentSpeed = velocity.magnitude / Time.deltaTime;
        previousPos = transform.position;

        if (aggressive == true)
        {
            dest = player.position;
            ai.speed = 7.5f;
            jeffAnim.SetTrigger("run");
            jeffAnim.ResetTrigger("walk");
            jeffAnim.ResetTrigger("idle");
            walking.volume = 0f;
            running.volume = 1f;
            // musicPlayed starts the chase music once per chase; the else branch stops it and
            // clears the flag, so each new chase restarts it.
            if (musicPlayed == false)
            {
                chaseMusic.Play();
                musicPlayed = true;
            }
            // spottedFirstTime is never cleared, so spotted appears only on the first chase and is
            // hidden whenever aggression ends.
            if (spottedFirstTime == false)
            {
                spotted.SetActive(true);
                spottedFirstTime = true;
            }
        }
        else
        {
            dest = randomPos.position;
            ai.speed = 3f;
            chaseMusic.Stop();
            musicPlayed = false;

            if (currentSpeed >= 0.5f)
            {
                jeffAnim.SetTrigger("walk");
                jeffAnim.ResetTrigger("run");
                jeffAnim.ResetTrigger("idle");
                walking.volume = 0.2f;
                running.volume = 0f;
            }
            else
            {
                jeffAnim.SetTrigger("idle");
                jeffAnim.ResetTrigger("run");
                jeffAnim.ResetTrigger("walk");
                walking.volume = 0f;
                running.volume = 0f;
            }
            spotted.SetActive(false);
        }

        ai.destination = dest;

        posTimer = posTimer + 1f * Time.deltaTime;

        // When posTimer reaches posChangeRNG, a new point and interval are drawn; for example,
        // posChangeRNG 5 moves the marker after 5 seconds.
        if (posTimer >= posChangeRNG)
        {
            posRNG = Random.Range(1, 8);
            posChangeRNG = Random.Range(3, 9);
            posTimer = 0f;
        }

        // The marker is rewritten from posRNG every frame, so any other move of randomPos is
        // undone next frame unless posRNG changes with it.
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
