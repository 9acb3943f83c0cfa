/*
 * Fills the quest details panel for one selected quest. SetInfo writes the title, info,
 * description and experience together with fixed labels, and creates one reward entry per reward
 * item. ClearInfo blanks every text and destroys those entries. QuestLog calls ClearInfo before
 * SetInfo on each slot click, since SetRewardItems only ever adds entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestInfo : MonoBehaviour
{

    private static QuestInfo instance;


    [SerializeField] private Text title;
    [SerializeField] private Text titleText;
    [SerializeField] private Text description;
    [SerializeField] private Text exp;
    [SerializeField] private Text Description;
    [SerializeField] private Text Rewards;
    [SerializeField] private Text Exp;
    [SerializeField] private GameObject itemsObject;
    [SerializeField] private GameObject rewardItemPf;

   /// <summary>
   /// Spawned reward entries, kept so ClearRewardItems can destroy them.
   /// </summary>
   private List<GameObject> rewardItems = new List<GameObject>();

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // The panel starts blank until a quest slot is chosen.
        ClearInfo();
    }

    public static QuestInfo MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuestInfo>();
            }

            return instance;
        }
    }

    public void SetInfo(Quest quest)
    {
        title.text = quest.MyTitle;
        titleText.text = quest.MyTitleInfo;

        Description.text = "Descripcion";
        description.text = quest.Description;

        Rewards.text = "Recompensas";

        Exp.text = "Experiencia: ";
        exp.text = quest.MyExp.ToString();

        SetRewardItems(quest);
        
    }

    public void ClearInfo()
    {
        title.text = "";
        titleText.text = "";
        Description.text = "";
        description.text = "";
        Rewards.text = "";
        Exp.text = "";
        exp.text = "";

        ClearRewardItems();
    }

    public void SetRewardItems(Quest quest)
    {
        // Example: a quest with 3 reward items adds 3 entries, and a second call without clearing
        // leaves 6.
        for (int i = 0; i < quest.MyRewardItems.Length; i++)
        {
            GameObject go = GameTools.MyInstance.InstantiateObject(rewardItemPf, itemsObject.transform);
            go.GetComponent<QuestReward>().Setup(quest.MyRewardItems[i]);
            rewardItems.Add(go);
        }
    }

    public void ClearRewardItems()
    {
        for (int i = 0; i < rewardItems.Count; i++)
        {
            Destroy(rewardItems[i]);
        }

        // Emptied after the loop so the list holds no destroyed objects.
        rewardItems.Clear();

    }
}
