/*
 * Links the settings menu's toggles and slider to fullscreen, vsync, quality level and a volume
 * stored in PlayerPrefs under VolumeValue. Start copies the current state into the controls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Toggle fullscreenTog, vsyncTog;
    public Slider volumeSlider;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        fullscreenTog.isOn = Screen.fullScreen;

        if (QualitySettings.vSyncCount == 0)
        {
            vsyncTog.isOn = false;
        }
        else
        {
            vsyncTog.isOn = true;
        }

        // Seeds a volume of 1 on first run, so LoadVolume reads a stored key.
        if (PlayerPrefs.HasKey("VolumeValue"))
        {
            PlayerPrefs.GetFloat("VolumeValue");
        }
        else
        {
            PlayerPrefs.SetFloat("VolumeValue",1f);
        }
        
        LoadVolume();
    }
    void Update()
    {
        
    }

    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    /// <summary>
    /// Toggle changes take effect only when this is called.
    /// </summary>
    public void ApplyGraphics()
    {
        Screen.fullScreen = fullscreenTog.isOn;

        if(vsyncTog.isOn)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }
       
    }

    /// <summary>
    /// Stores the slider value, then reapplies it through LoadVolume so the listener follows.
    /// </summary>
    public void SaveVolume()
    {
        PlayerPrefs.SetFloat("VolumeValue", volumeSlider.value);
        LoadVolume();
    }

    void LoadVolume()
    {
        float volumeValue = PlayerPrefs.GetFloat("VolumeValue");
        volumeSlider.value = volumeValue;
        // AudioListener.volume is global, so this scales all audio.
        AudioListener.volume = volumeValue;
    }
}
