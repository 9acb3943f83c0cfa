/*
 * Scene-wide audio helper that plays each clip once through one assigned AudioSource. MyInstance
 * searches the scene only while the cached instance is null.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    public AudioSource audiosource;

    public static AudioManager MyInstance 
    {
        get 
        {
            if(instance == null)
            {
                instance = FindObjectOfType<AudioManager>();
            }

            return instance;
        } 
    }



    public void PlaySound(AudioClip clip) 
    {
        audiosource.PlayOneShot(clip);
    }
    

}
