/*
 * Shows a short quest banner. ShowQuestText sets the quest name and a started or finished title. A
 * coroutine then fades the CanvasGroup through GameTools, waits stayTime seconds and fades again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartQuestText : MonoBehaviour
{
    private static StartQuestText instance;

    [SerializeField] private float fadeTime = 0.5f;
    [SerializeField] private float stayTime = 2;

    private CanvasGroup canvasGroup;

    private bool fadingIn;
    private bool fadingOut;

    [SerializeField] private Text fadingTitle;
    [SerializeField] private Text fadingText;

    public static StartQuestText MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<StartQuestText>();
            }

            return instance;
        }
    }

    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Fade()
    {
        GameTools.MyInstance.Fade(fadingOut, fadingIn, canvasGroup, fadeTime, null, null);
    }

    IEnumerator IShowQuestText()
    {
        float progress = 0;
        Fade();
        // Adds up frame time, so with stayTime 2 about two seconds pass between the two Fade
        // calls.
        while (progress < stayTime)
        {
            progress += Time.deltaTime;
            yield return null;
        }

        Fade();

    }

    public void ShowQuestText(string text, bool complete)
    {
        fadingText.text = text;
        // true selects the started title and false the finished one; QuestManager passes true on
        // start and false on completion.
        fadingTitle.text = complete ? "Mision empezada" : "Mision terminada";
        StartCoroutine(IShowQuestText());
    }
}
