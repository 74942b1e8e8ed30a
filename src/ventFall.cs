/*
 * When the player enters the trigger, plays a vent-fall cutscene. It switches to the cutscene
 * camera and animation, hides the vent player and puts wallTexture back in the wall's second
 * material slot. After about 9.2 seconds it restores the player at a fixed spot with the
 * flashlight holder hidden and Stamina disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ventFall : MonoBehaviour
{
    public GameObject cutsceneCam, playerVent, wallTransparenter, player, flashlightHolder, groupC, noFL;
    public Animator cutscene;
    public Material wallTexture;
    public Renderer wall;
    public AudioSource breakVent, hitVent, hitBody, ventFallMusic;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            cutsceneCam.SetActive(true);
            cutscene.SetTrigger("fallVent");
            playerVent.SetActive(false);
            StartCoroutine(cutscenePlay());

            Material[] materials = wall.materials;
            // Renderer.materials returns an array that must be assigned back; index 1 needs at
            // least two materials.
            materials[1] = wallTexture;
            wall.materials = materials;
            wallTransparenter.SetActive(false);
        }
    }

    IEnumerator cutscenePlay()
    {
        // The same position is set again after the cutscene, with a new facing.
        player.transform.position = new Vector3(-352.22f, 2, 137.91f);
        player.transform.rotation = Quaternion.Euler(0, 168.51656f, 0);
        groupC.SetActive(true);
        ventFallMusic.Play();
        breakVent.Play();
        yield return new WaitForSeconds(0.28f);
        hitVent.Play();
        hitBody.Play();
        yield return new WaitForSeconds(8.9f);
        player.SetActive(true);
        cutsceneCam.SetActive(false);
        noFL.SetActive(true);
        // With Stamina disabled, stamina stops changing and Stamina.tired keeps its last value.
        GameObject.FindWithTag("Player").GetComponent<Stamina>().enabled = false;
        // Clears the static inVentCrawling.inVent flag.
        inVentCrawling.inVent = false;
        player.transform.position = new Vector3(-352.22f, 2, 137.91f);
        player.transform.rotation = Quaternion.Euler(0, 1.5041037f, 0);
        flashlightHolder.SetActive(false);



    }
}
