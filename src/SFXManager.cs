using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton holding the game's sounds by name, one child object with an AudioSource each.
/// </summary>
public class SFXManager : MonoBehaviour
{
    private static SFXManager instance;

    public Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();

    /// <summary>
    /// False until this manager has started, so DontDestroySFX on the first copy keeps it and
    /// later copies from a reloaded Menu destroy themselves.
    /// </summary>
    private bool created;

    public static SFXManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SFXManager>();
            }

            return instance;
        }
    }

    public bool IsCreated
    {
        get { return created; }
    }

    void Awake()
    {
        foreach (Transform child in transform)
        {
            sounds[child.name] = child.GetComponent<AudioSource>();
        }
    }

    void Start()
    {
        created = true;
    }

    public void SetVolume(float volume)
    {
        foreach (AudioSource sound in sounds.Values)
        {
            sound.volume = volume;
        }
    }
}
