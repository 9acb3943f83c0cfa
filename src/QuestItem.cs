/*
 * Quest pickup: touching it as the player writes itemName into OldQuestManager.itemCollected and
 * hides the item; a matching OldQuest then consumes that value.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour
{
    public int questID;
    private OldQuestManager manager;
    public string itemName;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<OldQuestManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag.Equals("Player"))
        {
            manager.itemCollected = itemName;
            gameObject.SetActive(false);
        }
    }

}
