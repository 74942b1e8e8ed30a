/*
 * Crossfades the rain and building ambience: raining turns true when the player leaves this
 * trigger and false when the player enters it. Rain fades up toward about 0.149 while the building
 * sound drops quickly. Inside the trigger, with Changeblocker.touching false, rain fades down
 * toward 0.04 while the building sound rises.
 */
using UnityEngine;

public class RainReducer : MonoBehaviour
{
    public AudioSource rainAMB;
    public AudioSource buildingAMB;
    public float rainVolume;
    public bool raining;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        rainVolume = rainAMB.volume;
        if(raining == false) {
            if(Changeblocker.touching == false) {
                // At 0.05 per second, rain falls from 0.149 to 0.04 in about 2.2 seconds.
                // rainVolume is read before the step, so the last frame can pass the limit
                // slightly.
                if(rainVolume > 0.04f) {
                    rainAMB.volume -= 0.05f * Time.deltaTime;
                    buildingAMB.volume += 0.08f * Time.deltaTime;
                }
            }else {
                if(rainVolume < 0.149f) {
                    rainAMB.volume += 0.05f * Time.deltaTime;
                    buildingAMB.volume -= 0.5f * Time.deltaTime;
                }
            }
        }else {
            if(rainVolume < 0.149f) {
                    rainAMB.volume += 0.05f * Time.deltaTime;
                    buildingAMB.volume -= 0.5f * Time.deltaTime;
                }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")) {
            raining = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player")) {
            raining = true;
        }
    }
}
