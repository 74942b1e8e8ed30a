/*
 * Mouse look: horizontal mouse movement turns the player body and vertical movement pitches this
 * object, scaled by the slider value times Sensitivity. The slider value is stored in PlayerPrefs
 * under "SensValue", which is set to 10 when the key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseLook : MonoBehaviour
{
    public float Sensitivity;
    public float mouseSensitivity;
    public Transform playerBody;
    private float xRotation;

    public Slider SensSlider;
    
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        SensSlider.value = mouseSensitivity;
        if(PlayerPrefs.HasKey("SensValue"))
        {
            PlayerPrefs.GetFloat("SensValue");
        }else{
            PlayerPrefs.SetFloat("SensValue", 10);
        }
        LoadSens();
    }

    public void SaveSens()
    {
        PlayerPrefs.SetFloat("SensValue", SensSlider.value);
        LoadSens();
    }
    private void LoadSens()
    {
        float sens = PlayerPrefs.GetFloat("SensValue");

        SensSlider.value = sens;
        mouseSensitivity = sens;
    }
    // Update is called once per frame
    void Update()
    {
        // The value is rebuilt every frame, so it replaces what LoadSens stored. For example, a
        // slider of 10 with a Sensitivity of 20 gives 200, which the axis input and frame time
        // then scale.
        mouseSensitivity = SensSlider.value * Sensitivity;
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        xRotation = xRotation - mouseY;
        // Subtracting mouseY makes moving the mouse up look up. The clamp stops the pitch at 75
        // degrees up and 65 degrees down.
        xRotation = Mathf.Clamp(xRotation, -75f, 65f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        playerBody.Rotate(Vector3.up * mouseX);
    }
}
