/*
 * Acts as one entry of the battle menu, driven by the shared MenuButtonController indices. When
 * its vertical and horizontal indices match the controller, it shows as selected, and Return
 * during the player's turn runs PressButton. Main buttons open the action panel, label its buttons
 * and set their currentType. Action buttons return to the main panel and either hand an attack or
 * ability choice to Pointer or use an item at once. A static counter keeps one Return press from
 * being handled by more than one button in the same frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BattleMenuButton : MonoBehaviour
{
    public MenuButtonController menuButtonController;
    public Animator animator;
    public Animator ChangeSceneAnimator;
    /// <summary>
    /// The button is highlighted when this equals the controller's verticalIndex and
    /// thisHorizontalIndex equals its HorizontalIndex.
    /// </summary>
    public int thisVerticalIndex; //Num Button.
    public int thisHorizontalIndex; //MenuButtonIndex.
    public bool isExitButton;
    public string newSceneName = "New Scene Name Here";

    /// <summary>
    /// mainType decides which panel a main button opens. currentType is written onto action buttons
    /// by that main button and decides what the action does. auxiliaryType picks which of the four
    /// actions this button is.
    /// </summary>
    public ButtonMainType mainType;
    public ButtonMainType currentType;
    public ButtonAuxiliaryType auxiliaryType;
    public Text[] auxiliaryTexts;
    
    /// <summary>
    /// Shared by every button, so a press accepted by one button blocks the others until it is
    /// re-armed.
    /// </summary>
    public static int pressedCounter = 0;
    public BattleMenuButton[] auxiliaryButtons;

    //Enemy Troops
    private Troop currentTroopEnemy;

    //Player battle references
    private GameObject thePlayer;
    private CharacterStats playerStats;
    private FuryManager playerFuryManager;

    private GameObject theEnemy;
    private HealthManager enemyHealthManager;

    public ClockManager clockManager;
    public Transform enemyTransform; //Damage number parent.

    private void Start()
    {
        // Every button resets the shared counter when it starts.
        pressedCounter = 0;
        thePlayer = GameObject.FindWithTag("Player");
        playerStats = thePlayer.transform.GetComponent<CharacterStats>();
        playerFuryManager = thePlayer.transform.GetComponent<FuryManager>();

        theEnemy = GameObject.FindWithTag("EnemyInBattle");
        enemyHealthManager = theEnemy.transform.GetComponent<HealthManager>();
    }

    private void Update()
    {
        // "pressed" lasts a single frame: it is cleared on the next Update, so the animator sees a
        // short pulse.
        if (animator.GetBool("pressed"))
        {
            animator.SetBool("pressed", false);
        }

        // While the pointer is choosing a target, menu buttons neither change their highlight nor
        // react to keys.
        if (BattleManager.MyInstance.IsPointerActive == false)
        {

            //menuButtonController.verticalIndex == x of 12 (this button). This is for reference about render in animator.
            //menuButtonController.HorizontalIndex a panel 1, panel 2, panel 3
            if (thisVerticalIndex == menuButtonController.verticalIndex && thisHorizontalIndex == menuButtonController.HorizontalIndex)
            {
                animator.SetBool("selected", true); //Start running animation
                // GetKeyDown stays true for the whole frame, and PressButton moves the controller
                // to another panel, so a button there that updates later in the same frame would
                // also see Return. The counter, set here and cleared only when the selected button
                // sees no accepted press, blocks that second trigger.
                if (Input.GetKeyDown(KeyCode.Return) && pressedCounter == 0 && BattleManager.MyInstance.playerTurn)
                {
                    if (pressedCounter == 0)
                    {
                        pressedCounter++;
                        PressButton();
                        animator.SetBool("pressed", true);
                        return;
                    }
                }
                else
                {
                    // Any frame in which the selected button gets no accepted press re-arms the
                    // counter.
                    pressedCounter = 0;
                }
            }
            else
            {
                animator.SetBool("selected", false);
            }
        }
    }


    //Id Enemy & Id Component can't be shared between scenes.
    //ButtonGameObject new button -> BattleMenuButton  -> PressButton();
    private void PressButton()
    {
        //Get the current enemy troop.

        currentTroopEnemy = BattleManager.MyInstance.GetCurrentEnemyTroop();
        //Set Button Texts
        switch (mainType)
        {
            // Opening a panel moves the controller one panel right with the top entry selected,
            // labels the action buttons A1, A2 and so on, and tells each one that its next press
            // is an attack. The ability and item cases do the same with H and I.
            case ButtonMainType.attack:
                menuButtonController.HorizontalIndex++;
                menuButtonController.verticalIndex = 0;
                for (int i = 0; i < auxiliaryTexts.Length; i++)
                {
                    auxiliaryTexts[i].text = "A" + (i + 1);
                }
                for (int x = 0; x < auxiliaryButtons.Length; x++)
                {
                    auxiliaryButtons[x].currentType = ButtonMainType.attack;
                }
                break;
            case ButtonMainType.hability:
                menuButtonController.HorizontalIndex++;
                menuButtonController.verticalIndex = 0;
                for (int i = 0; i < auxiliaryTexts.Length; i++)
                {
                    auxiliaryTexts[i].text = "H" + (i + 1);
                }
                for (int x = 0; x < auxiliaryButtons.Length; x++)
                {
                    auxiliaryButtons[x].currentType = ButtonMainType.hability;
                }
                break;
            case ButtonMainType.item:
                menuButtonController.HorizontalIndex++;
                menuButtonController.verticalIndex = 0;
                for (int i = 0; i < auxiliaryTexts.Length; i++)
                {
                    auxiliaryTexts[i].text = "I" + (i + 1);
                }
                for (int x = 0; x < auxiliaryButtons.Length; x++)
                {
                    auxiliaryButtons[x].currentType = ButtonMainType.item;
                }
                break;
        }
        //Do action
        switch (auxiliaryType)
        {
            // Action buttons go back to the main panel with the top entry selected before acting.
            // For attacks and abilities, Pointer applies the damage later, once a target is
            // confirmed; items act right away.
            case ButtonAuxiliaryType.b1:
                menuButtonController.HorizontalIndex--;
                menuButtonController.verticalIndex = 0;
                switch (currentType)
                {
                    case ButtonMainType.attack:
                        BattleManager.MyInstance.ActivatePointer();//Handle damage on pointer.
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.attack, ButtonAuxiliaryType.b1);
                        break;
                    case ButtonMainType.hability:
                        BattleManager.MyInstance.ActivatePointer();//Handle damage on pointer.
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.hability, ButtonAuxiliaryType.b1);
                        break;
                    case ButtonMainType.item:
                        // Item slots b1 to b4 restore 20, 40, 60 and 80 percent.
                        UseItem(20, "Item 1");
                        break;
                }
               
                break;
            case ButtonAuxiliaryType.b2:
                menuButtonController.HorizontalIndex--;
                menuButtonController.verticalIndex = 0;
                switch (currentType)
                {
                    case ButtonMainType.attack:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.attack, ButtonAuxiliaryType.b2);
                        break;
                    case ButtonMainType.hability:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.hability, ButtonAuxiliaryType.b2);
                        break;
                    case ButtonMainType.item:
                        UseItem(40, "Item 2");
                        break;
                }
               
                break;
            case ButtonAuxiliaryType.b3:
                menuButtonController.HorizontalIndex--;
                menuButtonController.verticalIndex = 0;
                switch (currentType)
                {
                    case ButtonMainType.attack:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.attack, ButtonAuxiliaryType.b3);
                        break;
                    case ButtonMainType.hability:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.hability, ButtonAuxiliaryType.b3);
                        break;
                    case ButtonMainType.item:
                        UseItem(60, "Item 3");
                        break;
                }
               
                break;
            case ButtonAuxiliaryType.b4:
                menuButtonController.HorizontalIndex--;
                menuButtonController.verticalIndex = 0;
                switch (currentType)
                {
                    case ButtonMainType.attack:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.attack, ButtonAuxiliaryType.b4);
                        break;
                    case ButtonMainType.hability:
                        BattleManager.MyInstance.ActivatePointer();
                        Pointer.MyInstance.SetButtonTypes(ButtonMainType.hability, ButtonAuxiliaryType.b4);
                        break;
                    case ButtonMainType.item:
                        UseItem(80, "Item 4");
                        break;
                }
                break;
        }

        // This runs after both switches, so an exit button can also carry a main or action type.
        if (isExitButton)
        {
            LevelChanger.MyInstance.ChangeScene(newSceneName);
        }

    }

    //Redeame fury.
    private void UseItem(int percentageOfFuryRecovered, string debug)
    {
        // Gain is that percentage of the troop's maximum fury, with integer division: max 50 with
        // 20 gives 10, with 80 gives 40.
        int furyIncreasing = BattleManager.MyInstance.GetCurrentPlayerTroop().MyMaxFury * percentageOfFuryRecovered / 100;
        // The fury goes to the player's FuryManager, while the amount is based on the current
        // troop's maximum fury.
        playerFuryManager.GainFury(furyIncreasing);
        Debug.Log(debug);
        // Using an item ends the player's turn the same way an attack does, by starting the
        // enemy's clock.
        clockManager.OnPlayerTurnFadeComplete(); //Reset the clock for both player and enemy.
    }
}
