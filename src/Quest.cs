/*
 * Abstract base for quests. It holds inspector-set text, start and finish dialogues, experience,
 * reward items and level, and exposes them through getters. QuestManager reads these to start and
 * complete a quest, and QuestLog and QuestInfo read them to display it. MyQuestSlot links the
 * quest to its entry in the log.
 */
using UnityEngine;

public abstract class Quest : MonoBehaviour
{
    [SerializeField] [TextArea(4, 2)] private string title;
    [SerializeField] [TextArea(4, 2)] private string titleInfo;
    [SerializeField] [TextArea(4, 2)] private string description;
    [SerializeField] private DialogueBase startDialogue;
    public DialogueBase finishDialogue;
    [SerializeField] private int exp;
    [SerializeField] private Item[] rewardItems;
    [SerializeField] private int lvl;
    [SerializeField] private bool completeQuestOnce;

    private QuestSlot questSlot;

    public string MyTitle { get { return title; } }
    public string MyTitleInfo { get { return titleInfo; } }
    public string Description
    {
        get { return description; }
    }

    public DialogueBase MyStartDialogue
    {
        get { return startDialogue; }
    }

    public int MyExp
    {
        get { return exp; }
    }

    public Item[] MyRewardItems
    {
        get { return rewardItems; }
    }

    public int MyLvl
    {
        get { return lvl; }
    }

    /// <summary>
    /// Set by QuestLog.AddQuest and read by RemoveQuest to find the entry to destroy.
    /// </summary>
    public QuestSlot MyQuestSlot { get { return questSlot; } set { questSlot = value; } }


}
