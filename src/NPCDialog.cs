/*
 * Lets the player talk to an NPC while standing in its trigger zone. Entering and leaving the zone
 * toggle the shared dialogue button. Pressing Return starts the dialogue, after which the NPC's
 * quests are offered and its quest sign is refreshed. Needs an NPCQuests component on the same
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class NPCDialog : MonoBehaviour
{

    [SerializeField]
    private DialogueBase dialog;
    private bool playerInTheZone;
    [SerializeField]
    private CharacterProfile MyProfile;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<NPCQuests>().UpdateQuestSignState();  
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            playerInTheZone = true;
            PlayerFunctions.MyInstance.EnableDialogueButton();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            playerInTheZone = false;
            PlayerFunctions.MyInstance.DisableDialogueButton();
        }
    }

    void Update()
    {

        if (playerInTheZone && (Input.GetKeyDown(KeyCode.Return) ))
        {
            // The callbacks chain: the quest table opens once the dialogue ends, and the sign is
            // updated when that table closes.
            DialogueManager.MyInstance.StartDialogue(dialog, delegate 
            {
                QuestTable.MyInstance.ShowQuests(gameObject.GetComponent<NPCQuests>().MyQuests, delegate 
                {
                    gameObject.GetComponent<NPCQuests>().UpdateQuestSignState();
                });
            }, MyProfile.myName);
        }

    }
}
