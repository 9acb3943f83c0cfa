using UnityEngine;

/// <summary>
/// Completes when any dialogue ends and the last named speaker equals NPCNameToTalk.
/// </summary>
public class TalkQuest : Quest
{
    [SerializeField] private string NPCNameToTalk;
    void OnEnable()
    {
        // Subscribes each time the quest is activated, as OnDisable unsubscribes it.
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
