/*
 * Runs one battle between the player's troops and the enemy's troops, and holds the state that the
 * menu buttons, the pointer and the clock work on. Start finds both sides and copies each side's
 * troops from its CharacterStats into a list. It then shows bars and sprites for the living troops
 * and picks the first troop to act on each side by agility. Every frame it syncs the sliders,
 * plays each death once, and loads the "World" scene when a side has no living troop left. Turns
 * rotate through CanAttack flags: a troop with its flag cleared has acted this round, and
 * GetTurnIndex re-arms all living troops once none is left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BattleManager : MonoBehaviour
{
    private static BattleManager instance;

    //Singleton
    public static BattleManager MyInstance
    {
        get
        {
            // Found lazily on first access and then cached; FindObjectOfType gives null when the
            // scene has no BattleManager, so callers would then get null.
            if (instance == null)
            {
                instance = FindObjectOfType<BattleManager>();
            }
            return instance;
        }
    }

    //Pointer
    [SerializeField] private GameObject pointer;

    //Thanks to split combat.
    public List<Troop> MyEnemyTroops { get => enemyTroops; }
    /// <summary>
    /// Pointer reads both lists and indexes them with the same indices as the enemy and player
    /// graphic arrays.
    /// </summary>
    public List<Troop> MyPlayerTroops { get => playerTroops; }

    //Player.

    private GameObject thePlayer;
    private HealthManager playerHealthManager;
    private FuryManager playerFuryManager;
    private CharacterStats playerStats;
    /// <summary>
    /// Each array is indexed in parallel with its troop list: slot i holds the panel, health
    /// slider, fury slider and sprite object of troop i, so every array needs at least as many
    /// entries as its side has troops.
    /// </summary>
    [SerializeField] private GameObject[] enemyBars, enemyHealthBars, enemyFuryBars, enemyTroopsGraphics;
    /// <summary>
    /// InitTroops appends to these lists, so troop i lands at index i, matching its bar slots, only
    /// when the list starts empty.
    /// </summary>
    [SerializeField] private List<Troop> enemyTroops;
    [SerializeField] private GameObject[] playerBars, playerHealthBars, playerFuryBars, playerTroopsGraphics;
    [SerializeField] private List<Troop> playerTroops;

    //UI text player.

    public Slider playerHealthBar;
    public Text playerHealthText;
    public Slider playerFuryBar;
    public Text playerFuryText;

    public Slider enemyHealthBar;
    public Text enemyHealthText;
    public Slider enemyFuryBar;
    public Text enemyFuryText;

    /// <summary>
    /// True while the player may pick a menu action; ClockManager flips it when turns change, and
    /// BattleMenuButton checks it before acting on Return.
    /// </summary>
    public bool playerTurn = true;
    public Text turnText;
    public Text playerNameText;
    [SerializeField] private Text playerDamageText, playerDefenseText, enemyDamageText, enemyDefenseText;

    //Damage Text

    [SerializeField] private GameObject damageNumber;
    private GameObject theEnemy;
    private EnemyController enemyController;
    private HealthManager enemyHealthManager;
    private FuryManager enemyFuryManager;
    private CharacterStats enemyStats;
    [SerializeField] private Text enemyNameText;

    //Animator clock.
    //reference to the clock speed.
    public Animator ClockAnimator;
    public ClockManager clockManager;

    private int numberOfEnemyTroops, numberOfPlayerTroops;

    #region INITIALIZE_BATTLE.
    private void Start()
    {
        // InitPlayer and InitEnemy must run first, because InitTroops reads the stats and managers
        // they store.
        InitPlayer();
        InitEnemy();
        clockManager = FindObjectOfType<ClockManager>();

        InitTroops(theEnemy, enemyStats, enemyHealthManager, enemyFuryManager, enemyBars, enemyHealthBars, enemyFuryBars, enemyTroopsGraphics, enemyTroops, numberOfEnemyTroops);
        InitTroops(thePlayer, playerStats, playerHealthManager, playerFuryManager, playerBars, playerHealthBars, playerFuryBars, playerTroopsGraphics, playerTroops, numberOfPlayerTroops);

        // Chosen after InitTroops, so CanAttack is already set; the agility search ignores troops
        // that cannot attack.
        currentEnemyTurnIndex = GetTurnIndexWithMaxAgility(enemyTroops);
        currentPlayerTurnIndex = GetTurnIndexWithMaxAgility(playerTroops);
        
        // The first acting player troop is flagged as used at once, so the next GetTurnIndex call
        // from Pointer moves on to another troop, while the current index still points at this one
        // for this turn.
        GetCurrentPlayerTroop().CanAttack = false;
        Debug.Log(currentPlayerTurnIndex);


        // Aura and the player HUD show the troop at currentPlayerTurnIndex; Pointer updates both
        // again after each player attack.
        Aura.MyInstance.UpdatePosition(currentPlayerTurnIndex);

        UpdatePlayerTroopText(currentPlayerTurnIndex); //<--- Update text will be called in pointer class.
        // The pointer starts inactive, so menu buttons take input first.
        IsPointerActive = false;
    }

    //Find player
    private void InitPlayer()
    {
        // Requires an object tagged "Player" in the scene; with none, FindWithTag gives null and
        // the next line throws.
        thePlayer = GameObject.FindWithTag("Player");
        playerHealthManager = thePlayer.transform.GetComponent<HealthManager>();
        playerFuryManager = thePlayer.transform.GetComponent<FuryManager>();
        playerStats = thePlayer.transform.GetComponent<CharacterStats>(); //Contain array of the troops's prefabs.
    }

    //Find enemy
    private void InitEnemy()
    {
        // Requires an object tagged "EnemyInBattle" that also carries an EnemyController, which
        // UpdateBattleState marks as defeated.
        theEnemy = GameObject.FindWithTag("EnemyInBattle");
        enemyController = theEnemy.transform.GetComponent<EnemyController>();
        enemyHealthManager = theEnemy.transform.GetComponent<HealthManager>();
        enemyFuryManager = theEnemy.transform.GetComponent<FuryManager>();
        enemyStats = theEnemy.transform.GetComponent<CharacterStats>(); //Contain array of the enemy troops's prefabs.
    }

    //Initialize Troops.
    private void InitTroops(GameObject character, CharacterStats characterStats, HealthManager hManager, FuryManager fManager, GameObject[] bars, GameObject[] hBars, GameObject[] fBars, GameObject[] troopsGraphics, List<Troop> troops, int numberOfTroops )
    {
        //Get Troops from the character.
        for (int i = 0; i < characterStats.MyTroops.Count; i++)
        {
            // Takes the Troop component of each entry in the character's troop list, keeping its
            // order.
            troops.Add(characterStats.MyTroops[i].GetComponent<Troop>());
        }
        //Init Troops
        for (int counter = 0; counter < troops.Count; counter++)
        {
            // counter is passed as the troop's slot, the same index used for its bars and graphic.
            troops[counter].InitStats(character, hManager, fManager, characterStats, counter);
            // Dead troops get no panel, sprite or CanAttack flag, so they never act, and their UI
            // slots are left as they are.
            if (troops[counter].IsAlive)
            {
                bars[counter].SetActive(true);
                InitHealthBar(hBars[counter].GetComponent<Slider>(), troops[counter]);
                InitFuryBar(fBars[counter].GetComponent<Slider>(), troops[counter]);
                //UI and character graphics
                troopsGraphics[counter].SetActive(true);
                //If this enemy belongs to Player or Npc change to direccion right.
                if (character.tag == "Player")
                {
                    // Player troops face right; the opposing side faces left.
                    troopsGraphics[counter].GetComponent<SpriteRenderer>().sprite = troops[counter].MyRightSprite;
                }
                else
                {
                    troopsGraphics[counter].GetComponent<SpriteRenderer>().sprite = troops[counter].MyLeftSprite;
                }
                // Stored so damage numbers can be shown over this troop's sprite.
                troops[counter].MyTransform = troopsGraphics[counter].GetComponent<Transform>();
                //Set troops as ready to attack.
                troops[counter].CanAttack = true;
                numberOfTroops++;
                // Counts one more battle for each troop that enters alive.
                troops[counter].MyBattlesCounter++;
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs every frame: bars and deaths first, then the win or loss check.
    /// </summary>
    private void Update()
    {
        //Update Enemy
        UpdateTroopsBars(enemyTroops, enemyHealthBars, enemyFuryBars, enemyTroopsGraphics);
        //Update Player
        UpdateTroopsBars(playerTroops, playerHealthBars, playerFuryBars, playerTroopsGraphics);
        UpdateBattleState();
    }

    private void UpdateTroopsBars(List<Troop> troops, GameObject[] hBars, GameObject[] fBars, GameObject[] troopsGraphics)
    {
        for (int i = 0; i < troops.Count; i++)
        {
            UpdateHealthBar(hBars[i].GetComponent<Slider>(), troops[i]);
            UpdateFuryBar(fBars[i].GetComponent<Slider>(), troops[i]);
            // UpdateTroopSprite acts only the first time it sees a troop dead, so calling it each
            // frame catches new deaths without replaying old ones.
            UpdateTroopSprite(troops[i], hBars[i], fBars[i], troopsGraphics[i].GetComponent<SpriteRenderer>());
        }
    }

    private void UpdateBattleState()
    {
        // The enemy side is checked first; if both sides are wiped in the same frame, both
        // branches run. AllTroopsDead treats an empty list as all dead.
        if (AllTroopsDead(enemyTroops))
        {
            // Marks the enemy as defeated and passes its character name to the quest manager
            // before leaving the battle scene.
            enemyController.defeated = true;
            //Update quest manager.
            OldQuestManager.MyInstance.enemyKilled = enemyStats.characterName;
            LevelChanger.MyInstance.ChangeScene("World");

        }
        if (AllTroopsDead(playerTroops))
        {
            //Set the player current health 0
            playerHealthManager.currentHealth = 0; //When loaded again from save point --> Since the player's troop is equals to zero he will dead.
            //Load world sahrt to save point.
            LevelChanger.MyInstance.ChangeScene("World");
        }
    }
    //Get attacker troop - Enemy Specific
    public Troop GetCurrentEnemyTroop()
    {
        return enemyTroops[currentEnemyTurnIndex];
    }

    //Get attacker troop - Player Specific
    public Troop GetCurrentPlayerTroop()
    {
        return playerTroops[currentPlayerTurnIndex];
    }

    //Check weather enemy troop is valid.
    public bool IsValidTroop(Troop troop)
    {
        // Only life decides validity; CanAttack is not looked at, so a troop that has already
        // acted can still be targeted.
        return troop.IsAlive;
    }

    //Pointer
    public int IndexOfFirstEnemyValidTroop()
    {
        // Scans forward for the first living enemy; with none alive it gives 0.
        bool found = false;
        int index = 0;
        int counter = 0;
        while (!found && counter < enemyTroops.Count)
        {
            if(IsValidTroop(enemyTroops[counter]))
            {
                found = true;
                index = counter;
            }
            counter++;
        }
        return index;
    }

    /// <summary>
    /// Backward counterpart of IndexOfFirstEnemyValidTroop, scanning from the last enemy. It relies
    /// on at least one living enemy, since the loop stops only on a find. Example: alive flags yes,
    /// no, yes, no give 2.
    /// </summary>
    public int IndexOfLastValidTroop()
    {
        bool found = false;
        int index = 0;
        int counter = enemyTroops.Count - 1;
        while (!found)
        {
            if (IsValidTroop(enemyTroops[counter]))
            {
                found = true;
                index = counter;
            }
            counter--;
        }
        return index;
    }

    /// <summary>
    /// Fills the enemy HUD for the troop under the pointer; Pointer calls it on start, on each move
    /// and after each attack.
    /// </summary>
    public void UpdateEnemyTroopText(int enemyPointingToIndex)
    {
        UpdateHealthText(enemyTroops[enemyPointingToIndex], enemyHealthText);
        UpdateFuryText(enemyTroops[enemyPointingToIndex], enemyFuryText);
        UpdateNameText(enemyTroops[enemyPointingToIndex], enemyNameText);
        UpdateDamageText(enemyTroops[enemyPointingToIndex], enemyDamageText);
        UpdateDefenseText(enemyTroops[enemyPointingToIndex], enemyDefenseText);
    }

    public void UpdatePlayerTroopText(int playerTroopIndex)
    {
        UpdateHealthText(playerTroops[playerTroopIndex], playerHealthText);
        UpdateFuryText(playerTroops[playerTroopIndex], playerFuryText);
        UpdateNameText(playerTroops[playerTroopIndex], playerNameText);
        UpdateDamageText(playerTroops[playerTroopIndex], playerDamageText);
        UpdateDefenseText(playerTroops[playerTroopIndex], playerDefenseText);
    }

    /// <summary>
    /// Picks the living troop with CanAttack set and the highest agility; the &gt;= comparison lets
    /// later troops win ties. Example: agilities 5, 7, 7 with all eligible give 2. With none
    /// eligible, it returns 0.
    /// </summary>
    private int GetTurnIndexWithMaxAgility(List<Troop> troops)
    {
        int index = 0;
        int maxAgility = -99999;
        for (int i = 0; i < troops.Count; i++)
        {
            if(troops[i].MyAgility >= maxAgility && troops[i].IsAlive && troops[i].CanAttack)
            {
                maxAgility = troops[i].MyAgility;
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// Enemy targeting picks the living troop with the most current health, with ties going to the
    /// later index, and returns 0 when none is alive.
    /// </summary>
    public int GetTurnIndexWithMaxHealth(List<Troop> troops)
    {
        int index = 0;
        int maxHealth = -99999;
        for (int i = 0; i < troops.Count; i++)
        {
            if (troops[i].MyCurrentHealth >= maxHealth && troops[i].IsAlive)
            {
                maxHealth = troops[i].MyCurrentHealth;
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// Starts a new round when no troop on the side has CanAttack left: all living troops are
    /// re-armed, then the fastest is picked. Example: three living troops that have all acted are
    /// reset, and the one with the highest agility acts again.
    /// </summary>
    public int GetTurnIndex(List<Troop> troops)
    {
        if(AllTroopsAttacked(troops))
        {
            AllTroopsCanAttack(troops);
        }
        return GetTurnIndexWithMaxAgility(troops);
    }

    /// <summary>
    /// Steps forward from the slot after startIndex to the next living enemy. Pointer calls it only
    /// when startIndex is not the last living enemy, so a match exists before the end of the list.
    /// </summary>
    public int GetNextValidEnemyIndex(int startIndex)
    {
        bool finished = false;
        int returnIndex = 0, count = startIndex + 1;
        while(!finished)
        {
            if (enemyTroops[count].IsAlive)
            {
                returnIndex = count;
                finished = true;
            }
            count++;
        }
        return returnIndex;
    }

    /// <summary>
    /// Backward counterpart of GetNextValidEnemyIndex; Pointer calls it only when startIndex is not
    /// the first living enemy.
    /// </summary>
    public int GetBackValidEnemyIndex(int startIndex)
    {
        bool finished = false;
        int returnIndex = 0, count = startIndex - 1;
        while (!finished)
        {
            if (enemyTroops[count].IsAlive)
            {
                returnIndex = count;
                finished = true;
            }
            count--;
        }
        return returnIndex;
    }

    /// <summary>
    /// Only living troops are re-armed, so dead troops are never picked again by the agility
    /// search.
    /// </summary>
    private void AllTroopsCanAttack(List<Troop> troops)
    {
        for (int i = 0; i < troops.Count; i++)
        {
            if(troops[i].IsAlive)
            {
                troops[i].CanAttack = true;
            }
        }
    }

    /// <summary>
    /// True only when no troop in the list, living or dead, has CanAttack set; an empty list gives
    /// true.
    /// </summary>
    private bool AllTroopsAttacked(List<Troop> troops)
    {
        bool allTroopsAttacked = true;
        for (int i = 0; i < troops.Count; i++)
        {
            if (troops[i].CanAttack)
            {
                allTroopsAttacked = false;
            }
        }
        return allTroopsAttacked;
    }

    private bool AllTroopsDead(List<Troop> troops)
    {
        bool allTroopsDeath = true;
        for (int i = 0; i < troops.Count; i++)
        {
            if (troops[i].IsAlive)
            {
                allTroopsDeath = false;
            }
        }
        return allTroopsDeath;
    }

    /// <summary>
    /// Indices into enemyTroops and playerTroops for the troops acting now; Pointer writes
    /// currentPlayerTurnIndex after each player attack.
    /// </summary>
    public int currentEnemyTurnIndex, currentPlayerTurnIndex;

    public bool IsPointerActive; //<--Pointer class handle that.
    /// <summary>
    /// ClockManager calls this when the enemy's turn ends, and the enemy's attack happens here.
    /// </summary>
    public void EndEnemyTurn()
    {
        DamagePlayerTroop();
    }

    public void DamagePlayerTroop()
    {
        // Advances the enemy side's rotation before attacking; the attacker is flagged as used at
        // the end, so the next call picks another enemy troop.
        currentEnemyTurnIndex = GetTurnIndex(enemyTroops);
        int indexToAttack = GetTurnIndexWithMaxHealth(playerTroops);
        // Damage is drawn from the current damage up to 1.2 times it, truncated, both included; with
        // damage 10 the result is 10 to 12.
        int damage = Random.Range(enemyTroops[currentEnemyTurnIndex].MyCurrentDamage, (int)(enemyTroops[currentEnemyTurnIndex].MyCurrentDamage * 1.2f) + 1);
        playerTroops[indexToAttack].DamageTroop(damage);
        GameTools.MyInstance.InstantiateDamageNumber(playerTroops[indexToAttack].MyTransform, damage);
        CameraShake.MyInstance.Shake(0.5f, 0.05f);
        enemyTroops[currentEnemyTurnIndex].CanAttack = false;

    }
    #region HUD_METHODS
    /// <summary>
    /// Produces text such as "HP: 35/50".
    /// </summary>
    private void UpdateHealthText(Troop troop, Text hText)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder("HP: ");
        builder.Append(troop.MyCurrentHealth);
        builder.Append("/");
        builder.Append(troop.MyMaxHealth);
        hText.text = builder.ToString();
    }

    /// <summary>
    /// Produces text such as "Furia: 10/50".
    /// </summary>
    private void UpdateFuryText(Troop troop, Text fText)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder("Furia: ");
        builder.Append(troop.MyCurrentFury);
        builder.Append("/");
        builder.Append(troop.MyMaxFury);
        fText.text = builder.ToString();
    }

    /// <summary>
    /// Shows the same range the enemy attack draws from: damage 10 gives "Daño: 10 - 12 p.".
    /// </summary>
    private void UpdateDamageText(Troop troop, Text dText)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder("Daño: ");
        builder.Append(troop.MyCurrentDamage);
        builder.Append(" - ");
        builder.Append((int)(troop.MyCurrentDamage * 1.2f));
        builder.Append(" p.");
        dText.text = builder.ToString();
    }

    private void UpdateDefenseText(Troop troop, Text dText)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder("Defensa: ");
        builder.Append(troop.MyCurrentDefense);
        builder.Append(" p.");
        dText.text = builder.ToString();
    }

    private void UpdateNameText(Troop troop, Text nText)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder("");
        builder.Append(troop.MyName);
        nText.text = builder.ToString();
    }

    /// <summary>
    /// maxValue is set before value because a Slider clamps value to its current range; the other
    /// order could cut the value at an old maximum.
    /// </summary>
    private void InitHealthBar(Slider bar, Troop troop)
    {
        bar.maxValue = troop.MyMaxHealth;
        bar.value = troop.MyCurrentHealth;
    }

    /// <summary>
    /// Only value changes each frame; the maximum set at start stays.
    /// </summary>
    private void UpdateHealthBar(Slider bar, Troop troop)
    {
        bar.value = troop.MyCurrentHealth;
    }

    private void InitFuryBar(Slider bar, Troop troop)
    {
        bar.maxValue = troop.MyMaxFury;
        bar.value = troop.MyCurrentFury;
    }

    private void UpdateFuryBar(Slider bar, Troop troop)
    {
        bar.value = troop.MyCurrentFury;
    }

    /// <summary>
    /// IsRemoved guards Die, so a dead troop's bars and sprite are handled once even though this
    /// runs every frame.
    /// </summary>
    private void UpdateTroopSprite(Troop troop, GameObject healthBar, GameObject furyBar, SpriteRenderer troopGraphic)
    {
        if (troop.IsAlive == false && troop.IsRemoved == false)
        {
            troop.Die(healthBar, furyBar, troopGraphic);
            troop.IsRemoved = true;
        }
    }

    //Pointer
    public void DeactivatePointer()
    {
        IsPointerActive = false;
        pointer.SetActive(false);
    }

    /// <summary>
    /// Shows the target pointer and hands the arrow and Return keys to Pointer; BattleMenuButton
    /// ignores input while IsPointerActive is true.
    /// </summary>
    public void ActivatePointer()
    {
        pointer.SetActive(true);
        IsPointerActive = true;
    }
    #endregion
}
