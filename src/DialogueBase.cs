/*
 * Dialogue asset: an ordered list of lines, each tied to the character profile whose name,
 * portrait, font and voice are shown with it.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New dialogue", menuName = "Normal dialogue")]

public class DialogueBase : ScriptableObject
{
    [Header("Insert dialogue infomation below")]
    public Info[] dialogueInfo;

    [System.Serializable]
    public class Info
    {
        public CharacterProfile character;

        [TextArea(4, 8)]
        public string myText;
    }

}
