/*
 * Starts and completes quests by coordinating the other managers. StartQuest activates the quest
 * object, shows the started banner and plays the start dialogue. It then enables a
 * TransportQuest's end trigger and adds the quest to the log. CompleteQuest gives reward items and
 * experience, shows the finished banner and the finish dialogue, disables the trigger and the
 * quest, and removes its log entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    private static QuestManager instance;

    private Text questTitle;
    private Text questText;
    private Text questExp;


    private bool questInfoActive;

    public static QuestManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuestManager>();
            }

            return instance;
        }
    }

    public void StartQuest(Quest quest)
    {
        // Activated first, so a TalkQuest's OnEnable subscribes to dialogue end before the start
        // dialogue can finish.
        quest.gameObject.SetActive(true);

        StartQuestText.MyInstance.ShowQuestText(quest.MyTitle, true);

        // A null name leaves LastNpcSpokenTo unchanged.
        DialogueManager.MyInstance.StartDialogue(quest.MyStartDialogue, null, null);

        if(quest is TransportQuest)
        {
            ((TransportQuest)quest).EndTrigger.gameObject.SetActive(true);
        }
        
        QuestLog.MyInstance.AddQuest(quest);
    }

    public void CompleteQuest(Quest quest)
    {

        for (int i = 0; i < quest.MyRewardItems.Length; i++)
        {
            InventoryScript.MyInstance.AddItem(quest.MyRewardItems[i]);
        }

        StartQuestText.MyInstance.ShowQuestText(quest.MyTitle, false);

        DialogueManager.MyInstance.StartDialogue(quest.finishDialogue, null, null);

        PlayerController.MyInstance.gameObject.GetComponent<CharacterStats>().AddExperience(quest.MyExp);

        if(quest is TransportQuest)
        {
            ((TransportQuest)quest).EndTrigger.gameObject.SetActive(false);
        }

        // Deactivating runs TalkQuest.OnDisable, so a completed talk quest stops listening for
        // dialogue ends.
        quest.gameObject.SetActive(false);
        QuestLog.MyInstance.RemoveQuest(quest);
    }
}
