/*
 * Drains stamina while Shift is held during movement and refills it otherwise, driving a UI slider
 * and a static tired flag. A sprint sets a cooldown that must run down before resting refills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stamina : MonoBehaviour
{

    public float stamina;
    public float dValue;
    public float cooldown;
    public Slider staminaBar;
    public bool isWalking;
    private float maxStamina;
    public static bool tired;


    void Start()
    {
        // The inspector value of stamina at start becomes the slider's maximum.
        maxStamina = stamina;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
           
            // isWalking still holds last frame's value here, because it is recomputed below.
            if (isWalking)
            {
                // The check comes before subtracting, so stamina can dip slightly below zero.
                if (stamina >= 0)
                {
                    stamina -= dValue * Time.deltaTime;
                    cooldown = 3f;
                }
            }
            else
            {
                if (stamina <= 30)
                {
                    cooldown -= 1f * Time.deltaTime;
                    stamina += 1f * Time.deltaTime;
                }
            }

            // Movement counts only with W, A or D held and S not held.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                if (Input.GetKey(KeyCode.S))
                {
                    isWalking = false;
                }
                else
                {
                    isWalking = true;
                }

            }
            else
            {
                isWalking = false;
            }

        }
        else
        {
            if (stamina <= 30)
            {
                // After sprinting, cooldown counts from 3 down to 1, about two seconds, before
                // refilling at one unit per second up to about 30.
                if (cooldown <= 1)
                {
                    stamina += 1f * Time.deltaTime;
                }
                else
                {
                    cooldown -= 1f * Time.deltaTime;
                }
            }
        }

        staminaBar.value = stamina;
        staminaBar.maxValue = maxStamina;
        // tired is static, so other scripts can read it without a reference.
        if (stamina <= 1)
        {
            tired = true;
        }
        else
        {
            tired = false;
        }
    }
}
