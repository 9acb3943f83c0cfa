/*
 * Holds an NPC's list of quest objects and shows its quest sign exactly while that list is
 * non-empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCQuests : MonoBehaviour
{
    /// <summary>
    /// Returns the list itself, so changes made through it alter the NPC's quests; the sign only
    /// follows once UpdateQuestSignState runs.
    /// </summary>
    public List<GameObject> MyQuests { get => quests; }

    [SerializeField]
    private List<GameObject> quests = new List<GameObject>();

    public GameObject questSign;

    public void ActivateQuestSign()
    {
        questSign.SetActive(true);
    }
    public void DeactivateQuestSign()
    {
        questSign.SetActive(false);
    }
    public void UpdateQuestSignState()
    {
        if (quests.Count > 0)
        {
            if (!questSign.activeInHierarchy)
            {
                ActivateQuestSign();
            }
        }
        else
        {
            if (questSign.activeInHierarchy)
            {
                DeactivateQuestSign();
            }
        }
    }


}
