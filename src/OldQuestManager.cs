/*
 * Central store for the old quest system, reached through a lazily found singleton. It tracks
 * active quest objects, the count of active quests and a fixed array of HUD text slots; each
 * active quest's MyPosition names its slot. OldQuest components poll its itemCollected,
 * enemyKilled and NPCtalked fields as one-event mailboxes. Start and completion texts are routed
 * through OldDialogManager. Completing a quest shifts later slot texts up one and lowers the
 * positions and count to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OldQuestManager : MonoBehaviour 
{
    private static OldQuestManager instance;
    public List<GameObject> activeQuests = new List<GameObject>();
    [SerializeField]
    private GameObject titleText;

    public List<GameObject> toShowQuests;
    public List<GameObject> items;
    public GameObject[] Texts;
    public int numberOfActiveQuests;


    private OldDialogManager dialogManager;
    public string itemCollected;

    public string NPCtalked;

    public string enemyKilled;


    /// <summary>
    /// Caches the first OldQuestManager found in the scene; later calls reuse it.
    /// </summary>
    public static OldQuestManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<OldQuestManager>();
            }
            return instance;
        }
    }

    public bool HasQuests
    {
        get
        {
           // HasQuests concerns quests waiting to be offered; AQuestIsActive concerns quests
           // already started.
           return  toShowQuests.Count > 0;
        }
    }
    public bool AQuestIsActive
    {
        get
        {
            return numberOfActiveQuests > 0;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        dialogManager = FindObjectOfType<OldDialogManager>();
    }

    public void ActivateItem(int questID)
    {
        // Enables every item whose questID matches, so one quest can reveal several items.
        for(int i = 0; i < items.Count; i++)
        {
            if(items[i].GetComponent<QuestItem>().questID == questID)
            {
                items[i].SetActive(true);
            }
        }
    }

    public void CompleteQuest(int id)
    {
        GameObject completedQuest = null;
        // ShowCompleteQuestText runs for each match and itself updates the slot texts and the
        // count.
        for (int j = 0; j < activeQuests.Count; j++)
        {
            if (activeQuests[j].GetComponent<OldQuest>().questID == id)
            {
                activeQuests[j].GetComponent<OldQuest>().ShowCompleteQuestText();
                completedQuest = activeQuests[j];
            }
        }
        // Removal waits until after the loop so the list is not changed while it is being indexed.
        if(completedQuest != null)
        {
            activeQuests.Remove(completedQuest);
        }

        UpdateTitleState();
    }

    public void UpdateQuestTexts(OldQuest quest)
    {
        int questPosition = quest.MyPosition;

        // With one active quest only slot 0 can be in use, so it is simply hidden.
        if (numberOfActiveQuests == 1)
        {
            Texts[0].SetActive(false);
        }
        else
        {
            // Shifts text from later slots up one and hides the last used slot, e.g. 3 active,
            // removing slot 0 copies 1 into 0, 2 into 1, and hides 2. Quests past the slots have
            // no text to shift.
            int shownQuests = Mathf.Min(numberOfActiveQuests, Texts.Length);
            for (int i = 0; i < shownQuests - questPosition; i++)
            {
                if (i == shownQuests - questPosition - 1)
                {
                    Texts[i + questPosition].SetActive(false);
                }
                else
                {
                    Texts[questPosition + i].GetComponent<Text>().text = Texts[questPosition + i + 1].GetComponent<Text>().text;

                }
            }

        }

        // The quests after it move up a slot with their texts.
        foreach (GameObject activeQuest in activeQuests)
        {
            if (activeQuest.GetComponent<OldQuest>().MyPosition > questPosition)
            {
                activeQuest.GetComponent<OldQuest>().MyPosition -= 1;
            }
        }

        // The count drops last because the shifting above relies on the count before completion.
        numberOfActiveQuests = numberOfActiveQuests - 1;
    }

    public void UpdateQuestText(OldQuest quest)
    {
        int questPosition = quest.MyPosition;
        // Quests beyond the slot array have no text to refresh.
        if (questPosition < Texts.Length)
            Texts[questPosition].GetComponent<Text>().text = quest.UpdateText();
    }

    public void ShowQuestText(string questText, string questTitle)
    {
        // Found again on each call, so this works even before Start has run.
        dialogManager = FindObjectOfType<OldDialogManager>();
        string[] lines = {questText};
        dialogManager.ShowDialog(lines, questTitle);
    }

    public void activateText(string questText)
    {
        // Writes into the slot at the current active count; the caller keeps this inside the array
        // and increments the count afterwards.
        Texts[numberOfActiveQuests].SetActive(true);
        Texts[numberOfActiveQuests].GetComponent<Text>().text = questText;
    }

    public void UpdateTitleState()
    {
        if(AQuestIsActive)
        {
            titleText.SetActive(true);
        }
        else
        {
            titleText.SetActive(false);

        }
    }
}
