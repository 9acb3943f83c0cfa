/*
 * Keeps the on-screen list of active quests. AddQuest spawns a slot from the prefab under the
 * quests field and links quest and slot both ways. It also sets the slot's header and makes a
 * click show that quest in QuestInfo. RemoveQuest drops and destroys that slot. Fade hands the
 * panel's CanvasGroup to GameTools, together with a callback that clears the details panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuestLog : MonoBehaviour
{

    private static QuestLog instance;

    private List<GameObject> questSlots = new List<GameObject>();

    [SerializeField] private GameObject questSlotPf;

    [SerializeField] private GameObject questsField;

    private CanvasGroup canvasGroup;

    private bool fadingIn;
    private bool fadingOut;

    private float fadingTime = 0.5f;
    
    public static QuestLog MyInstance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<QuestLog>();
            }

            return instance;
        }
    }

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void AddQuest(Quest quest)
    {
        GameObject go = GameTools.MyInstance.InstantiateObject(questSlotPf, questsField.transform);
        go.GetComponent<QuestSlot>().MyQuest = quest;

        // Back-link that RemoveQuest uses to find this slot later.
        quest.MyQuestSlot = go.GetComponent<QuestSlot>();
        go.GetComponent<QuestSlot>().SetHeader(quest.MyTitle, quest.MyLvl);

        // The lambda captures this quest, so each slot shows its own details when clicked.
        go.GetComponent<QuestSlot>().SetOnClick(() => {
            QuestInfo.MyInstance.ClearInfo();
            QuestInfo.MyInstance.SetInfo(quest);
        });
        questSlots.Add(go);
    }

    public void RemoveQuest(Quest quest)
    {
        // Relies on the slot set by AddQuest; a quest that was never added has no slot here.
        questSlots.Remove(quest.MyQuestSlot.gameObject);
        Destroy(quest.MyQuestSlot.gameObject);
    }

    public void Fade()
    {
        GameTools.MyInstance.Fade(fadingOut, fadingIn, canvasGroup, fadingTime, null,
        () => {
            QuestInfo.MyInstance.ClearInfo();
        });
    }
}
