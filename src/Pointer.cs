/*
 * Moves a target marker over the enemy troops and applies the player's chosen attack or ability.
 * BattleMenuButton stores the choice with SetButtonTypes and turns the pointer on through
 * BattleManager. While the pointer is active, the arrow keys cycle through living enemies with
 * wrap-around, and Return strikes the marked one. After the hit it retargets if that enemy died,
 * advances the player's turn rotation, refreshes the HUD and hands the turn to the enemy through
 * ClockManager.
 */
using TMPro;
using UnityEngine;

public class Pointer : MonoBehaviour
{
    /// <summary>
    /// Enemy sprite objects in the same order as BattleManager's enemy troop list; index i marks
    /// troop i.
    /// </summary>
    [SerializeField] private GameObject[] Enemygraphics;
    public int currentEnemyPointingTo = 0;
    /// <summary>
    /// Fixed gap between the first enemy sprite and the pointer, kept for every target.
    /// </summary>
    private Vector3 offset;
    private ButtonAuxiliaryType buttonAuxiliaryType;
    private ButtonMainType buttonMainType;
    private static Pointer instance;

    //Singleton
    public static Pointer MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Pointer>();
            }
            return instance;
        }
    }


    private void Start()
    {
        // Measured from the scene layout before any move, then reused so the pointer sits in the
        // same place relative to any enemy.
        offset = Enemygraphics[0].transform.position - transform.position;
        currentEnemyPointingTo = BattleManager.MyInstance.IndexOfFirstEnemyValidTroop();
        transform.position = Enemygraphics[currentEnemyPointingTo].GetComponent<Transform>().position - offset;
        BattleManager.MyInstance.UpdateEnemyTroopText(currentEnemyPointingTo);
    }

    private void Update()
    {
        if (BattleManager.MyInstance.IsPointerActive) //True - BattleManager / False determine it.
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                // Down wraps from the last living enemy to the first; otherwise it steps to the
                // next living one, skipping dead slots.
                if (currentEnemyPointingTo == BattleManager.MyInstance.IndexOfLastValidTroop())
                {
                    currentEnemyPointingTo = BattleManager.MyInstance.IndexOfFirstEnemyValidTroop();
                }
                else
                {
                    currentEnemyPointingTo = BattleManager.MyInstance.GetNextValidEnemyIndex(currentEnemyPointingTo);
                }
                BattleManager.MyInstance.UpdateEnemyTroopText(currentEnemyPointingTo);
                transform.position = Enemygraphics[currentEnemyPointingTo].GetComponent<Transform>().position - offset;
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Up wraps from the first living enemy to the last; otherwise it steps back to the
                // previous living one.
                if (currentEnemyPointingTo == BattleManager.MyInstance.IndexOfFirstEnemyValidTroop())
                {
                    currentEnemyPointingTo = BattleManager.MyInstance.IndexOfLastValidTroop();
                }
                else
                {
                    currentEnemyPointingTo = BattleManager.MyInstance.GetBackValidEnemyIndex(currentEnemyPointingTo);
                }
                BattleManager.MyInstance.UpdateEnemyTroopText(currentEnemyPointingTo);
                transform.position = Enemygraphics[currentEnemyPointingTo].GetComponent<Transform>().position - offset;
            }else if (Input.GetKeyDown(KeyCode.Return))
            {
                DamageEnemyTroop();
            }
        }
    }

    /// <summary>
    /// Only stores the choice; nothing happens until Return is pressed while the pointer is active.
    /// </summary>
    public void SetButtonTypes(ButtonMainType buttonMainType, ButtonAuxiliaryType buttonAuxiliaryType)
    {
        this.buttonAuxiliaryType = buttonAuxiliaryType;
        this.buttonMainType = buttonMainType;
    }

    private void DamageEnemyTroop()
    {
        // Attacks scale the random damage ceiling by 1, 1.2, 1.4 and 1.6; abilities deal 20, 40,
        // 60 or 80 percent of the troop's maximum fury. Any other type pair applies no damage but
        // still goes on to end the turn.
        switch (buttonMainType)
        {
            case ButtonMainType.attack:
                switch (buttonAuxiliaryType)
                {
                    case ButtonAuxiliaryType.b1:
                        NormalAttack(1f, "Ataque 1", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b2:
                        NormalAttack(1.2f, "Ataque 2", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b3:
                        NormalAttack(1.4f, "Ataque 3", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b4:
                        NormalAttack(1.6f, "Ataque 4", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                }
                break;
            case ButtonMainType.hability:
                switch (buttonAuxiliaryType)
                {
                    case ButtonAuxiliaryType.b1:
                        HabilityAttack(.2f, "Habilidad 1", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b2:
                        HabilityAttack(.4f, "Habilidad 2", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b3:
                        HabilityAttack(.6f, "Habilidad 3", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                    case ButtonAuxiliaryType.b4:
                        HabilityAttack(.8f, "Habilidad 4", BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]);
                        break;
                }
                break;
        }

        // If the target died, the pointer jumps to the first living enemy, so it never rests on a
        // dead one.
        if (!BattleManager.MyInstance.IsValidTroop(BattleManager.MyInstance.MyEnemyTroops[currentEnemyPointingTo]))
        {
            currentEnemyPointingTo = BattleManager.MyInstance.IndexOfFirstEnemyValidTroop();
            transform.position = Enemygraphics[currentEnemyPointingTo].GetComponent<Transform>().position - offset;
        }

        //Updarte player HUD
        BattleManager.MyInstance.currentPlayerTurnIndex = BattleManager.MyInstance.GetTurnIndex(BattleManager.MyInstance.MyPlayerTroops);
        Aura.MyInstance.UpdatePosition(BattleManager.MyInstance.currentPlayerTurnIndex);
        BattleManager.MyInstance.UpdatePlayerTroopText(BattleManager.MyInstance.currentPlayerTurnIndex);
        BattleManager.MyInstance.UpdateEnemyTroopText(currentEnemyPointingTo);
        // The next player troop is chosen first and then flagged as used, as in
        // BattleManager.Start, so the HUD and aura already show who acts next turn, and the
        // following GetTurnIndex call skips it.
        BattleManager.MyInstance.GetCurrentPlayerTroop().CanAttack = false;

        //ResetClock
        ClockManager.MyInstance.OnPlayerTurnFadeComplete();
    }

    /// <summary>
    /// The float range is inclusive, and the result is truncated: damage 10 with 1.4 gives 10 to
    /// 14, with 14 only at the exact maximum; with 1 it is always 10. The pointer is turned off
    /// after the hit, so menu buttons take input again.
    /// </summary>
    private void NormalAttack(float multiplier, string debugText, Troop enemyTroop)
    {
        #region damagenormal
        //Get the current attack.

        int damage = BattleManager.MyInstance.GetCurrentPlayerTroop().MyCurrentDamage;
        //Creates a random damage which is between the damage and the damage times the multiplier.
        int randomDamage = (int)(Random.Range(damage, damage * multiplier));
        //Damage the enemy.
        enemyTroop.DamageTroop(randomDamage);
        Debug.Log(debugText);
        GameTools.MyInstance.InstantiateDamageNumber(enemyTroop.MyTransform, randomDamage);
        BattleManager.MyInstance.DeactivatePointer();
        #endregion
    }

    /// <summary>
    /// Damage equals the current troop's maximum fury times the multiplier, truncated, and the same
    /// amount is spent as fury: a maximum of 50 with 0.6 deals 30 and spends 30.
    /// </summary>
    private void HabilityAttack(float multiplier, string debugText, Troop enemyTroop)
    {
        #region fury
        int damage = (int)(BattleManager.MyInstance.GetCurrentPlayerTroop().MyMaxFury * multiplier);
        enemyTroop.DamageTroop(damage);
        BattleManager.MyInstance.GetCurrentPlayerTroop().SpendFury(damage);
        Debug.Log(debugText);
        GameTools.MyInstance.InstantiateDamageNumber(enemyTroop.MyTransform, damage);
        BattleManager.MyInstance.DeactivatePointer();
        #endregion
    }

}
