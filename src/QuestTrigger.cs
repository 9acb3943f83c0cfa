using UnityEngine;

/// <summary>
/// End point of a transport quest; the player reaching it completes the quest.
/// </summary>
public class QuestTrigger : MonoBehaviour
{
    [SerializeField] private Quest quest;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            QuestManager.MyInstance.CompleteQuest(quest);
        }
    }
}
