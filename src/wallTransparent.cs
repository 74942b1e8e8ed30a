/*
 * While the player is in the trigger, the wall's second material slot shows the transparent
 * material, and on exit it returns to wallTexture. The first entry also activates jeff and starts
 * music four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class wallTransparent : MonoBehaviour
{
    public Renderer wall;
    public Material tranparent, wallTexture;
    public GameObject jeff;
    public bool spawned;
    public AudioSource music; 
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
       if (other.CompareTag("Player"))
       {
            // Renderer.materials returns an array, so it is edited and assigned back.
            Material[] materials = wall.materials;
            materials[1] = tranparent;
            wall.materials = materials;

            // spawned limits jeff's activation and the music to the first entry.
            if (spawned == false)
            {
                jeff.SetActive(true);
                spawned = true;
                StartCoroutine(playmusic());
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Material[] materials = wall.materials;
            materials[1] = wallTexture;
            wall.materials = materials;
        }
    }

    IEnumerator playmusic()
    {
        yield return new WaitForSeconds(4f);
        music.Play();
    }
}
