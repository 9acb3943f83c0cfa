/*
 * Asset holding a speaker's name, portrait, voice clip and font, which DialogueManager applies to
 * each line spoken by that character.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Profile", menuName = "Character Profile")]

public class CharacterProfile : ScriptableObject
{

    public string myName;
    public Sprite portrait;
    public AudioClip myVoice;
    public Font myFont;

}
