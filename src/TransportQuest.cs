/*
 * Quest with an end trigger, which QuestManager enables when the quest starts and disables when it
 * completes.
 */
using UnityEngine;

public class TransportQuest : Quest
{
    [SerializeField] private QuestTrigger endTrigger;

    public QuestTrigger EndTrigger { get { return endTrigger; } }
}
