/*
 * Drives a settings screen: it fills the resolution dropdown from the display's supported modes
 * and applies volume, quality, fullscreen and resolution. Each setting has one method that applies
 * a value to the engine or SFX manager, one that moves the UI control without applying it, and one
 * that reads the control. SetSettings applies what the controls show and then saves, and
 * SettingsData reads the same controls, so the controls hold what gets saved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsManager : MonoBehaviour
{

	[SerializeField]
	private Slider volumeSlider;
	[SerializeField]
	private TMP_Dropdown qualityDropdown;
	[SerializeField]
	private Toggle fullScreenToggle;
	[SerializeField]
	private TMP_Dropdown resolutionDropdown;

	/// <summary>
	/// Filled once in Start; SetResolution indexes into it, so it must run after Start.
	/// </summary>
	Resolution[] resolutions;
	List<string> options = new List<string>();
	int currentResolutionIndex;

    private static SettingsManager instance;

    public static SettingsManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsManager>();
            }

            return instance;
        }
    }

    void Start ()
	{
		resolutions = Screen.resolutions;
		resolutionDropdown.ClearOptions();

		for (int i = 0; i < resolutions.Length; i++)
		{
			// Options are added in the order of Screen.resolutions, so a dropdown index is also an
			// index into resolutions.
			string option = resolutions[i].width + "x" + resolutions[i].height;
			options.Add(option);

			// Matches width and height only, so when a size is listed at several refresh rates the
			// last one wins. With no match, the index stays 0.
			if (resolutions[i].width == Screen.currentResolution.width &&
					resolutions[i].height == Screen.currentResolution.height)
			{
				currentResolutionIndex = i;
			}
		}

		resolutionDropdown.AddOptions(options);
		// Shows the current resolution in the dropdown without calling Screen.SetResolution.
		SetDropdownResolution(currentResolutionIndex);
	}

	public void Return()
	{
		LevelChanger.MyInstance.ChangeToLastScene();
	}

	/// <summary>
	/// Volume changes go to the SFX manager; the slider is only moved through SetSliderVolume.
	/// </summary>
	public void SetVolume(float volume)
	{
		SFXManager.MyInstance.SetVolume(volume);
	}

	public void SetSliderVolume (float volume)
	{
		volumeSlider.value = volume;
	}

	public float GetVolume()
	{
		return volumeSlider.value;
	}

	public void SetQuality(int qualityIndex)
	{
		QualitySettings.SetQualityLevel(qualityIndex);
	}

	public void SetDropdownQuality(int qualityIndex)
	{
		qualityDropdown.value = qualityIndex;
	}

	public int GetQuality()
	{
		return qualityDropdown.value;
	}

	public void SetFullScreen(bool isFullscreen)
	{
		Screen.fullScreen = isFullscreen;
	}

	public void SetToggleFullScreen(bool isFullScreen)
	{
		fullScreenToggle.isOn = isFullScreen; 
	}

	public bool GetFullScreen() 
	{
		return fullScreenToggle.isOn; 
	}

	public void SetResolution(int resolutionIndex)
	{
		Resolution resolution = resolutions[resolutionIndex];
		// The fullscreen state is kept as it is at the time of the call.
		Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
	}

	public void SetDropdownResolution(int resolutionIndex)
	{
		resolutionDropdown.value = resolutionIndex;
		resolutionDropdown.RefreshShownValue();
	}

	public int GetResolutionIndex()
	{
		return resolutionDropdown.value;
	}

	public void SetSettings()
	{
		// Applies volume, quality, resolution, then fullscreen. The resolution call therefore uses
		// the fullscreen state from before the toggle's value is applied.
		SetVolume(volumeSlider.value);
		SetQuality(qualityDropdown.value);
		SetResolution(resolutionDropdown.value);
		SetFullScreen(fullScreenToggle.isOn);

		// Saving comes last so the stored values match what was just applied.
		SaveManager.MyInstance.SaveSettings();
	}
}
