/*
 * Scripts the enemy dropping through a vent and then chasing. Start launches chase and holds the
 * agent at speed 0. After 1.3 seconds the coroutine starts the run animation, sets speed 7.5 and
 * destination, and Update then retargets the agent to the player every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class jeffFall : MonoBehaviour
{
    public Animator jeffAnim;
    public Animator vent;
    public GameObject player;
    public AudioSource jeffRun;
    public AudioSource hitVent;
    public AudioSource breakVent;
    public bool destination;
    public NavMeshAgent ai;
    void Start()
    {
        StartCoroutine(chase());
        // The coroutine changes nothing about speed before its first yield, so this zero holds
        // until it resumes.
        ai.speed = 0f;
    }

    void Update()
    {       
        if (destination == true)
        {
            ai.destination = player.transform.position;
        }
        
    }

    IEnumerator chase()
    {
        vent.SetTrigger("fallVent");
        breakVent.Play();
        yield return new WaitForSeconds(0.1f);
        hitVent.Play();
        yield return new WaitForSeconds(1.2f);
        jeffAnim.SetTrigger("run");
        destination = true;
        ai.speed = 7.5f;
        jeffRun.Play();
    }
}
