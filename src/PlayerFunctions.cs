/*
 * Singleton that shows and hides the dialogue button, which NPCDialog toggles as the player enters
 * and leaves an NPC's zone.
 */
using UnityEngine;
using TMPro;

public class PlayerFunctions : MonoBehaviour
{
    private static PlayerFunctions instance;

    public static PlayerFunctions MyInstance
    {
        get
        {
            // Looked up with FindObjectOfType on first use, then cached.
            if (instance == null)
            {
                instance = FindObjectOfType<PlayerFunctions>();
            }
            return instance;
        }
    }

    public void EnableDialogueButton()
    {
        dialogueButton.SetActive(true);
    }

    public void DisableDialogueButton()
    {
        dialogueButton.SetActive(false);
    }

    [SerializeField]
    private GameObject dialogueButton;
}
