/*
 * Quest list entry whose label shows the quest title passed to InitComponents.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class QuestHolder : MonoBehaviour
{
    [SerializeField]
    private Text questText;
    public GameObject startButton;



    public void InitComponents(string title)
    {
        questText.text = title;
    }
}
