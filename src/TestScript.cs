using UnityEngine;

/// <summary>
/// Reads whether the quest object is active when L is pressed.
/// </summary>
public class TestScript : MonoBehaviour
{
    public Quest quest;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown (KeyCode.L))
        {
                bool b = quest.gameObject.activeInHierarchy;
        }
    }
}
