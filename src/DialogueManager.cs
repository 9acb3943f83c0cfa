/*
 * Shows dialogue assets line by line in the dialogue box and runs the completion callbacks.
 * StartDialogue records the speaker name and a callback. EnqueueDialogue then stops the player,
 * opens the box and fills the queue. While dialogue is active, each Space press either finishes
 * the line being typed or shows the next line with its character's font, name and portrait.
 * TypeText reveals characters with a delay and plays the character's voice through AudioManager.
 * When the queue is empty, EndDialogue closes the box, lets the player move and runs the stored
 * callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    private static DialogueManager instance;

    public Text dialogueName;
    public Text dialogueText;
    public Image dialoguePortrait;
    public Font defaultFont;
    public bool dialogueActive = false;
    public float delay = 0.01f;
    public GameObject dialogBox;
    public GameObject itemsBar;

    private bool isCurrentlyTyping = false;
    private string completeText;
    /// <summary>
    /// Lines still to show for the current dialogue, in asset order.
    /// </summary>
    public Queue<DialogueBase.Info> dialogueInfo = new Queue<DialogueBase.Info>();
    public UnityAction OnDialogueComplete;
    public UnityAction onTalkComplete;
    public string LastNpcSpokenTo;


    public static DialogueManager MyInstance 
    {
        get 
        {
            if(instance == null)
            {
                instance = FindObjectOfType<DialogueManager>();
            }

            return instance;
        } 
    }

    public void StartDialogue(DialogueBase db, UnityAction onDialogueComplete, string NPCName)
    {


        // A null name keeps the previous LastNpcSpokenTo, which TalkQuest compares after every
        // dialogue ends.
        if(NPCName != null)
        {
            LastNpcSpokenTo = NPCName;
        }

        // Stored only when no callback is pending, so a second StartDialogue before the first ends
        // keeps the first callback; EndDialogue clears it.
        if (OnDialogueComplete == null)
        {
            OnDialogueComplete = onDialogueComplete;
        }

        dialogueActive = true;

       EnqueueDialogue(db);

    }
    

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && dialogueActive)
        {

            DequeueDialogue();



        }
    }

    public void EnqueueDialogue(DialogueBase db)
    {
        EnableDialogue();
        // Replaces any lines still queued from an earlier dialogue.
        dialogueInfo.Clear();

        foreach (DialogueBase.Info info in db.dialogueInfo)
        {
            dialogueInfo.Enqueue(info);
        }
        // Shows the first line at once; an asset with no lines, while nothing is being typed, ends
        // the dialogue immediately.
        DequeueDialogue();
    }

    public void DequeueDialogue()
    {
        if (isCurrentlyTyping)
        {
            CompleteText();
            // Stops TypeText so it cannot append more characters after the full text is shown.
            StopAllCoroutines();
            isCurrentlyTyping = false;
        }
        else if (dialogueInfo.Count == 0)
        {
            EndDialogue();
            return;
        }

        else{
        DialogueBase.Info info = dialogueInfo.Dequeue();

        completeText = info.myText;
        // Every line must have a character profile assigned, since its font, name and portrait are
        // all read from it.
        if(info.character.myFont != null)
        {
        dialogueText.font = info.character.myFont;
        }
        else
        {
        dialogueText.font = defaultFont;
        }
        dialogueName.text = info.character.myName;
        dialoguePortrait.sprite = info.character.portrait;


        StartCoroutine(TypeText(info));

        }
    }

    IEnumerator TypeText(DialogueBase.Info info)
    {
        dialogueText.text = "";
        isCurrentlyTyping = true;

        foreach (char letter in info.myText.ToCharArray())
        {
            if (letter.Equals(','))
            {
                // Example: with delay 0.01, a comma waits 0.02 s before it appears, and any other
                // character waits 0.01 s.
                yield return new WaitForSeconds(delay * 2);
            }

            else{
                yield return new WaitForSeconds(delay);
            }
            dialogueText.text += letter;
            if(info.character.myVoice != null) 
            {
                 // The voice clip plays once for every revealed character, spaces included.
                 AudioManager.MyInstance.PlaySound(info.character.myVoice);
            }
        }
        isCurrentlyTyping = false;
    }

    void CompleteText()
    {
        dialogueText.text = completeText;
    }

    public void EnableDialogue()
    {
        PlayerController.MyInstance.StopMoving();
        dialogBox.SetActive(true);
        itemsBar.SetActive(false);
        dialogueActive = true;
    }

    public void EndDialogue()
    {
        // The box closes before the callbacks run, so a dialogue they start stays on screen.
        PlayerController.MyInstance.ContinueMoving();
        dialogueActive = false;
        itemsBar.SetActive(true);
        dialogBox.SetActive(false);

        // Cleared first so a dialogue started from it can store a new callback.
        UnityAction onComplete = OnDialogueComplete;
        OnDialogueComplete = null;

        // OnDialogueComplete runs before onTalkComplete.
        if (onComplete != null)
        {
            onComplete();
        }

        if(onTalkComplete != null)
        {
            onTalkComplete();
        }
    }
}
