/*
 * Holds one quest's data and progress. Update polls three string fields on OldQuestManager (item
 * collected, enemy killed, NPC talked to). On a match it clears the field and counts or completes
 * the quest. ShowStartQuestText takes a HUD text slot and a position. ShowCompleteQuestText grants
 * experience, releases the slot through OldQuestManager and deactivates this object, which also
 * stops the polling.
 */
using UnityEngine;

public class OldQuest : MonoBehaviour
{
    public QuestType questType;
    public int questExp;
    public bool completeQuestOnce = true;
    
    public int questID;
    public int MyPosition;

    private GameObject player;
    private CharacterStats playerStats;

    public bool claimed;
    public bool completed;
    public string startText;
    public string completeText;
    public string questText;
    public string questTitle;

    // pickup
    public bool needsItem;
    public bool needsNPC;
    public string NPCname;
    public string itemNeeded;
    public GameObject item;

    // KILL
    public bool needsEnemy;
    public string enemyName;
    public int numberOfEnemies;
    private int enemiesKilled;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        playerStats = player.GetComponent<CharacterStats>();
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the shared field consumes the event, so whichever quest's Update sees it first
        // gets it, and it never counts twice.
        if(needsItem && OldQuestManager.MyInstance.itemCollected.Equals(itemNeeded))
        {
            OldQuestManager.MyInstance.itemCollected = "";
            ShowCompleteQuestText();
        }

        if(needsEnemy && OldQuestManager.MyInstance.enemyKilled.Equals(enemyName))
        {
            OldQuestManager.MyInstance.enemyKilled = "";
            enemiesKilled += 1;
            OldQuestManager.MyInstance.UpdateQuestText(this);
            // Example: with numberOfEnemies 3 the quest completes on the third matching kill,
            // after the text reads (3/3).
            if(enemiesKilled >= numberOfEnemies)
            {
                ShowCompleteQuestText();
            }

        }

        if(needsNPC && OldQuestManager.MyInstance.NPCtalked.Equals(NPCname))
        {
            OldQuestManager.MyInstance.NPCtalked = "";
            OldQuestManager.MyInstance.UpdateQuestText(this);
            ShowCompleteQuestText();
        }
 
    }

    public void ShowStartQuestText()
    {
        OldQuestManager.MyInstance.ShowQuestText(startText, questTitle);
        // A text slot is filled only while fewer than four quests are active; later quests still
        // get a position and are counted, but show no text.
        if(OldQuestManager.MyInstance.numberOfActiveQuests < 4)
            OldQuestManager.MyInstance.activateText(UpdateText());
        // The position is the active count before this quest is added, e.g. the first quest gets
        // slot 0.
        this.MyPosition = OldQuestManager.MyInstance.numberOfActiveQuests;
        switch(questType)
        {
            case QuestType.Pickup:
                ActivateItem();
                break;
            default:
                break;
        }
        OldQuestManager.MyInstance.numberOfActiveQuests += 1;
    }

    public void ShowCompleteQuestText()
    {
        playerStats.AddExperience(questExp);
        OldQuestManager.MyInstance.ShowQuestText(completeText, questTitle);
        OldQuestManager.MyInstance.UpdateQuestTexts(this);
        gameObject.SetActive(false);
        completed = true;
    }

    public string UpdateText()
    {
        string text = questText;
        
        switch(questType)
        {
            case(QuestType.Kill):
                // Kill quests append progress, e.g. "Defeat slimes (2/5)"; other types use
                // questText as is.
                text = questText + " (" + enemiesKilled + "/" + numberOfEnemies + ")";
                break;
        }
        
        return text;
    }

    public void ActivateItem()
    {
        OldQuestManager.MyInstance.ActivateItem(questID);
    }
}
