using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Adds a click action to a quest start button.
/// </summary>
public class QuestStartButton : MonoBehaviour
{
    public Button button;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
    }

    public void SetupOnClickAction(UnityAction onClick)
    {
        // Fetched again here because this can run before Start; each call adds a listener without
        // removing older ones.
        button = GetComponent<Button>();
        button.onClick.AddListener(onClick);
    }
}
