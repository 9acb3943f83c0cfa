/*
 * A serializable snapshot of volume, quality index, fullscreen flag and resolution index, read
 * from the SettingsManager controls when constructed. The getters return those captured values,
 * and nothing here updates them afterwards.
 */
using UnityEngine;

[System.Serializable]
public class SettingsData
{

	private float volume;
	private int qualityIndex;
    private bool isFullScreen;
    private int resolutionIndex;
    
    public float MyVolume
    {
        get
        {
            return volume;
        }
    }

    public int MyQualityIndex
    {
        get
        {
            return qualityIndex;
        }
    }
    public bool IsFullScreen
    {
        get
        {
            return isFullScreen;
        }
    }
    public int MyResolutionIndex
    {
        get
        {
            return resolutionIndex;
        }
    }
    /// <summary>
    /// Needs a live SettingsManager, since every field is read from its slider, dropdowns and
    /// toggle at this moment.
    /// </summary>
    public SettingsData ()
    {
        volume = SettingsManager.MyInstance.GetVolume();
        qualityIndex = SettingsManager.MyInstance.GetQuality();
        isFullScreen = SettingsManager.MyInstance.GetFullScreen();
        resolutionIndex = SettingsManager.MyInstance.GetResolutionIndex();
    }


}
