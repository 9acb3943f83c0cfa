using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Scene singleton for the panel that offers quests, one row a quest with a start button, fading
/// its own CanvasGroup.
/// </summary>
public class QuestTable : MonoBehaviour
{
    private static QuestTable instance;

    /// <summary>
    /// Rows of the current showing; destroyed when the table closes or is shown again.
    /// </summary>
    private List<GameObject> questHolders = new List<GameObject>();

    [SerializeField] private GameObject questHolderPf;

    [SerializeField] private GameObject questsField;

    [SerializeField] private Button closeButton;

    [SerializeField] private float fadeTime = 0.5f;

    private CanvasGroup canvasGroup;

    private bool fadingIn;
    private bool fadingOut;

    /// <summary>
    /// Runs once when the table closes; cleared before it runs.
    /// </summary>
    private UnityAction onClose;

    public static QuestTable MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuestTable>();
            }

            return instance;
        }
    }

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Hidden until quests are shown.
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        closeButton.onClick.AddListener(Close);
    }

    /// <summary>
    /// Offers a villager's quests; a started quest leaves the villager's list. With no quests the
    /// table stays hidden and onClose runs at once.
    /// </summary>
    public void ShowQuests(List<GameObject> quests, UnityAction onClose)
    {
        ClearQuests();

        if (quests.Count == 0)
        {
            this.onClose = null;
            if (onClose != null)
                onClose();
            return;
        }

        this.onClose = onClose;

        foreach (GameObject quest in quests)
        {
            Quest questScript = quest.GetComponent<Quest>();
            AddQuestHolder(questScript.MyTitle, () => {
                QuestManager.MyInstance.StartQuest(questScript);
                quests.Remove(quest);
                Close();
            });
        }

        StartCoroutine(GameTools.MyInstance.Show(fadingOut, fadingIn, canvasGroup, fadeTime, null, null));
    }

    /// <summary>
    /// Offers the old quests waiting in OldQuestManager; a started quest moves to its active list.
    /// </summary>
    public IEnumerator Show()
    {
        ClearQuests();
        onClose = null;

        // A copy, since starting a quest removes it from the manager's list.
        foreach (GameObject quest in new List<GameObject>(OldQuestManager.MyInstance.toShowQuests))
        {
            OldQuest oldQuest = quest.GetComponent<OldQuest>();
            AddQuestHolder(oldQuest.questTitle, () => {
                oldQuest.ShowStartQuestText();
                OldQuestManager.MyInstance.toShowQuests.Remove(quest);
                OldQuestManager.MyInstance.activeQuests.Add(quest);
                OldQuestManager.MyInstance.UpdateTitleState();
                Close();
            });
        }

        yield return GameTools.MyInstance.Show(fadingOut, fadingIn, canvasGroup, fadeTime, null, null);
    }

    private void AddQuestHolder(string title, UnityAction onStart)
    {
        // The row prefab must carry a QuestHolder whose startButton has a QuestStartButton.
        GameObject go = GameTools.MyInstance.InstantiateObject(questHolderPf, questsField.transform);
        QuestHolder questHolder = go.GetComponent<QuestHolder>();
        questHolder.InitComponents(title);
        questHolder.startButton.GetComponent<QuestStartButton>().SetupOnClickAction(onStart);
        questHolders.Add(go);
    }

    private void ClearQuests()
    {
        foreach (GameObject go in questHolders)
        {
            Destroy(go);
        }
        questHolders.Clear();
    }

    private void Close()
    {
        StartCoroutine(GameTools.MyInstance.Hide(fadingOut, fadingIn, canvasGroup, fadeTime, null, null));
        ClearQuests();

        UnityAction action = onClose;
        onClose = null;
        if (action != null)
            action();
    }
}
