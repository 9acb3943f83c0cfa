using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Adds a click action to a quest start button.
/// </summary>
public class QuestStartButton : MonoBehaviour
{
    public Button btton;
    // Start is called before the first frame update
    void Start()
    {
        btton = GetComponent<Button>();
    }

    public void SetupOnClickAction(UnityAction onClick)
    {
        // Fetched again here because this can run before Start; each call adds a listener without
        // removing older ones.
        btton = GetComponent<Button>();
        btton.onClick.AddListener(onClick);
    }
}
