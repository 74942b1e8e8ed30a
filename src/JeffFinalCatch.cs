/*
 * Points the NavMeshAgent at the player's current position every frame, so the agent keeps chasing
 * wherever the player moves.
 */
using UnityEngine;
using UnityEngine.AI;

public class JeffFinalCatch : MonoBehaviour
{
    public NavMeshAgent ai;
    public Transform player;
    void Start()
    {
       
    }

    void Update()
    {
        ai.destination = player.position;
    }
}
