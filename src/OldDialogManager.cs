/*
 * Shows a sequence of dialog lines in a box, advancing on Space or on the X action of
 * PlayerControlls. ShowDialog loads the lines and opens the box. Update writes the current line
 * each frame and closes the box once the index runs past the end. On closing it either opens the
 * quest table or stops the player, depending on OldQuestManager.HasQuests.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class OldDialogManager : MonoBehaviour 
{
    public GameObject dialogBox;
    public Text dialogText;
    public Text TitleText;
    public bool dialogActive;
    public string[] dialogLines;
    public string titleLine;
    public int currentDialogLine;

    private PlayerControlls controlls;

    private void Awake()
    {
        // Created in Awake, which runs before OnEnable, so OnEnable can enable the action map.
        controlls = new PlayerControlls();

        controlls.GamePlay.X.performed += ctx => nextLine();
    }
    void Update()
    {
        if(dialogActive && Input.GetKeyDown(KeyCode.Space))
        {
            currentDialogLine += 1;
        }

        // Example: with two lines, indices 0 and 1 are shown; the second advance makes the index
        // 2, which closes the box and resets the index to 0.
        if(currentDialogLine >= dialogLines.Length && dialogActive)
        {
            if(PlayerController.MyInstance.CanMove && OldQuestManager.MyInstance.HasQuests)
            {
                StartCoroutine(QuestTable.MyInstance.Show());
            }
            if(!OldQuestManager.MyInstance.HasQuests)
            {
                PlayerController.MyInstance.CanMove = false;
            }
            dialogActive = false;
            dialogBox.SetActive(false);
            currentDialogLine = 0;
        }
        else if(dialogActive)
        {
            dialogText.text = dialogLines[currentDialogLine];
            TitleText.text = titleLine;
        }
    }

    public void ShowDialog(string[] lines, string titleLine)
    {
        dialogActive = true;
        dialogBox.SetActive(true);
        currentDialogLine = 0;
        dialogLines = lines;
        this.titleLine = titleLine; 
    }

    public void nextLine()
    {
        if(dialogActive)
        {
            currentDialogLine += 1;
        }
    }

    public void OnEnable()
    {
        controlls.GamePlay.Enable();
    }

    public void OnDisable()
    {
        controlls.GamePlay.Disable();
    }
}
