using UnityEngine;

/// <summary>
/// Completes when any dialogue ends and the last named speaker equals NPCNameToTalk.
/// </summary>
public class TalkQuest : Quest
{
    [SerializeField] private string NPCNameToTalk;
    // Start is called before the first frame update
    void Start()
    {
        // Subscribes in Start, so the quest listens only after it is first activated.
        DialogueManager.MyInstance.onTalkComplete += onTalk;
    }

    public void onTalk() {
        // string.Equals is ordinal and case-sensitive, and it handles null on either side.
        if(string.Equals(DialogueManager.MyInstance.LastNpcSpokenTo, NPCNameToTalk))
        {
            QuestManager.MyInstance.CompleteQuest(this);
        }
    }

    private void OnDisable() {
        DialogueManager.MyInstance.onTalkComplete -= onTalk;
    }
}
