using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene singleton that saves the settings controls and applies the saved settings.
/// </summary>
public class SaveManager : MonoBehaviour
{
    private static SaveManager instance;

    public static SaveManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SaveManager>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Needs a SettingsManager in the scene, since the snapshot reads its controls.
    /// </summary>
    public void SaveSettings()
    {
        SaveSystem.SaveSettings(new SettingsData());
    }

    /// <summary>
    /// Without a saved file nothing changes. In the Settings scene the controls are moved too.
    /// </summary>
    public void LoadSettings()
    {
        SettingsData data = SaveSystem.LoadSettings();

        if (data == null)
        {
            return;
        }

        SFXManager.MyInstance.SetVolume(data.MyVolume);
        QualitySettings.SetQualityLevel(data.MyQualityIndex);
        Screen.fullScreen = data.IsFullScreen;
        Resolution resolution = Screen.resolutions[data.MyResolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, data.IsFullScreen);

        if (SceneManager.GetActiveScene().name == "Settings")
        {
            SettingsManager.MyInstance.SetSliderVolume(data.MyVolume);
            SettingsManager.MyInstance.SetDropdownQuality(data.MyQualityIndex);
            SettingsManager.MyInstance.SetToggleFullScreen(data.IsFullScreen);
            SettingsManager.MyInstance.SetDropdownResolution(data.MyResolutionIndex);
        }
    }
}
