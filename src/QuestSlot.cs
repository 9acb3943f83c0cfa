/*
 * Quest log entry: a button whose click listeners come from SetOnClick, and a label showing the
 * quest's level and title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuestSlot : MonoBehaviour
{
    private Quest quest;
    private Button myButton;
    [SerializeField] private Text myTitle;

    public Quest MyQuest 
    { 
        get{ return quest; }
        set{ quest = value; } 
    }

    void Awake()
    {
        myButton = GetComponent<Button>();

    }

    public void SetOnClick(UnityAction onClick)
    {
        // AddListener appends, so each call adds another listener rather than replacing one.
        myButton.onClick.AddListener(onClick);
    }

    public void SetHeader(string title, int lvl)
    {
        // Example: level 3 and the title "Find the key" give "[3] Find the key".
        string titleWithLevel = "[" + lvl + "] " + title;
        myTitle.text = titleWithLevel;
    }
}
