/*
 * Plays a cutscene asset page by page. Start loads every page into a queue and shows the first.
 * Each Space press either finishes the line being typed or moves to the next page. A coroutine
 * types the text one character at a time. Once the queue is empty, the next press asks
 * LevelChanger to switch to nextSceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CutsceneManager : MonoBehaviour
{
    [SerializeField] private float delay = 0.05f;
    [SerializeField] private Text cutsceneText;
    [SerializeField] private Image cutsceneImage;
    private string completeText;
    [SerializeField] private string nextSceneName = "World";
    private bool isCurrentlyTyping;
    [SerializeField] private CutsceneBase cutscene;
    private Queue<CutsceneBase.Info> cutsceneInfo = new Queue<CutsceneBase.Info>();

    private void Start()
    {
        StartCutscene(cutscene);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) 
        {
            DequeueCutscene();
        }
    }

    void StartCutscene(CutsceneBase cb)
    {
        EnqueueCutscene(cb);
    }

    void EnqueueCutscene(CutsceneBase cb)
    {
        // Drops any pages left over from an earlier cutscene before queueing the new ones.
        cutsceneInfo.Clear();

        foreach (CutsceneBase.Info info in cb.cutscene)
        {
            cutsceneInfo.Enqueue(info);
        }
        DequeueCutscene();
    }

    void DequeueCutscene()
    {
        // A press while typing only reveals the whole text; the page does not advance until the
        // next press.
        if (isCurrentlyTyping)
        {
            CompleteText();
            // Stops TypeText so it cannot append more characters after the full text is shown.
            StopAllCoroutines();
            isCurrentlyTyping = false;
        }
        else if (cutsceneInfo.Count == 0)
        {
            EndCutscene();
            return;
        }

        else {
            CutsceneBase.Info info = cutsceneInfo.Dequeue();

            completeText = info.myText;
            cutsceneImage.sprite = info.myImage;


            StartCoroutine(TypeText(info));
        }

    }

    void CompleteText()
    {
        cutsceneText.text = completeText;
    }

    void EndCutscene()
    {
        LevelChanger.MyInstance.ChangeScene(nextSceneName);

    }

    IEnumerator TypeText(CutsceneBase.Info info)
    {
        cutsceneText.text = "";
        isCurrentlyTyping = true;

        foreach(char letter in info.myText.ToCharArray())
        {
            if(letter.Equals(','))
            {
                // Example: with delay 0.05, a comma waits 0.1 s before it appears, and any other
                // character waits 0.05 s.
                yield return new WaitForSeconds(delay * 2);
            }

            else
            {
                yield return new WaitForSeconds(delay);
            }
            cutsceneText.text += letter;
        }
        isCurrentlyTyping = false;
    }





}
