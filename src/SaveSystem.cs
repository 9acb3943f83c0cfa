using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Writes and reads the settings snapshot in a file under Application.persistentDataPath.
/// </summary>
public static class SaveSystem
{
    private static string SettingsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "settings.xml"); }
    }

    public static void SaveSettings(SettingsData data)
    {
        DataContractSerializer serializer = new DataContractSerializer(typeof(SettingsData));

        using (FileStream stream = new FileStream(SettingsPath, FileMode.Create))
        {
            serializer.WriteObject(stream, data);
        }
    }

    /// <summary>
    /// Null when nothing was saved yet. The snapshot is restored without running its constructor,
    /// so no SettingsManager is needed.
    /// </summary>
    public static SettingsData LoadSettings()
    {
        if (!SettingsPathExists())
        {
            return null;
        }

        DataContractSerializer serializer = new DataContractSerializer(typeof(SettingsData));

        using (FileStream stream = new FileStream(SettingsPath, FileMode.Open))
        {
            return (SettingsData)serializer.ReadObject(stream);
        }
    }

    public static bool SettingsPathExists()
    {
        return File.Exists(SettingsPath);
    }
}
