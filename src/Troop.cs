/*
 * Base class for a battle unit: it holds sprites, owner, position and current stats, each stat
 * being a character stat scaled by a per-type multiplier set in the inspector. InitStats fills the
 * stats only while the battle counter is zero, so later battles keep the values already held.
 * Subclasses supply Attack. For positive amounts, DamageTroop stops health at zero and GainFury
 * and SpendFury keep fury within 0 to maxFury. Die only swaps to the dead sprite and hides the
 * bars.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Troop : MonoBehaviour
{
    /// <summary>
    /// The facing sprites are only stored here; other code picks which to show.
    /// </summary>
    [SerializeField]
    private Sprite rightSprite;
    [SerializeField]
    private Sprite leftSprite;
    /// <summary>
    /// Set by InitStats from the character's tag, or directly through MyOwner.
    /// </summary>
    private Owner owner;
    private bool canAttack;
    private bool removed;
    [SerializeField]
    private Sprite deadSprite;
    private int position;
    /// <summary>
    /// This field hides Component.transform. MyTransform reads and writes it, not the object's real
    /// Transform, and it is null until assigned.
    /// </summary>
    private Transform transform;
    /// <summary>
    /// IsAlive does not read this field; it checks currentHealth.
    /// </summary>
    private bool isAlive;
    /// <summary>
    /// InitStats only runs its body while this is zero; this class changes it only through the
    /// MyBattlesCounter setter.
    /// </summary>
    private int battlesCounter = 0;

    /// <summary>
    /// Each multiplier scales the matching character stat in InitStats, and the product is
    /// truncated to int.
    /// </summary>
    [SerializeField]
    private float damageMultiplier;
    private int currentDamage;

    [SerializeField]
    private float defenseMultiplier;
    private int currentDefense;

    [SerializeField]
    private float healthMultiplier;
    private int currentHealth;
    private int maxHealth;

    [SerializeField]
    private float furyMultiplier;
    private int maxFury;
    private int currentFury;

    [SerializeField]
    private float agilityMultiplier;
    private int agility;

    [SerializeField]
    private string troopName;

    public Owner MyOwner
    {
        get
        {
            return owner;
        }
        set
        {
            owner = value;
        }
    }

    public bool IsRemoved
    {
        get
        {
            return removed;
        }
        set
        {
            removed = value;
        }
    }

    public bool CanAttack
    {
        get
        {
            return canAttack;
        }
        set
        {
            canAttack = value;
        }
    }

    public Sprite MyRightSprite
    {
        get
        {
            return rightSprite;
        }
        set
        {
            rightSprite = value;
        }
    }
    public Sprite MyLeftSprite
    {
        get
        {
            return leftSprite;
        }
        set
        {
            leftSprite = value;
        }
    }

    public Sprite MyDeadSprite
    {
        get
        {
            return deadSprite;
        }
        set
        {
            deadSprite = value;
        }
    }

    public int MyPosition
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
        }
    }

    public Transform MyTransform
    {
        get
        {
            return transform;
        }
        set
        {
            transform = value;
        }
    }

    /// <summary>
    /// A troop at exactly 0 health counts as dead.
    /// </summary>
    public bool IsAlive
    {
        get
        {
            return currentHealth > 0;
        }
    }

    public int MyBattlesCounter
    {
        get
        {
            return battlesCounter;
        }
        set
        {
            battlesCounter = value;
        }
    }

    public float MyDamageMultiplier
    {
        get
        {
            return damageMultiplier;
        }
    }

    public int MyCurrentDamage
    {
        get
        {
            return currentDamage;
        }
        set
        {
            currentDamage = value;
        }
    }

    public float MyDefenseMultiplier
    {
        get
        {
            return defenseMultiplier;
        }
    }

    public int MyCurrentDefense
    {
        get
        {
            return currentDefense;
        }
        set
        {
            currentDefense = value;
        }
    }

    public float MyHealthMultiplier
    {
        get
        {
            return healthMultiplier;
        }
    }

    public int MyCurrentHealth
    {
        get
        {
            return currentHealth;
        }
        set
        {
            currentHealth = value;
        }
    }

    public int MyMaxHealth
    {
        get
        {
            return maxHealth;
        }
        set
        {
            maxHealth = value;
        }
    }

    public float MyFuryMultiplier
    {
        get
        {
            return furyMultiplier;
        }
    }

    public int MyMaxFury
    {
        get
        {
            return maxFury;
        }
        set
        {
            maxFury = value;
        }
    }

    public int MyCurrentFury
    {
        get
        {
            return currentFury;
        }
        set
        {
            currentFury = value;
        }
    }

    public float MyAgilityMultiplier
    {
        get
        {
            return agilityMultiplier;
        }
    }

    public int MyAgility
    {
        get
        {
            return agility;
        }
        set
        {
            agility = value;
        }
    }

    public string MyName
    {
        get
        {
            return troopName;
        }
        set
        {
            troopName = value;
        }
    }

    /// <summary>
    /// Each subclass decides how the hit lands, e.g. Infantry passes its current damage to
    /// DamageTroop.
    /// </summary>
    public abstract void Attack(Troop troopToAttack);

    /// <summary>
    /// Only visuals change here: the sprite becomes the dead sprite and both bars are hidden.
    /// Health and owner stay as they are.
    /// </summary>
    public void Die(GameObject healthBar, GameObject furyBar, SpriteRenderer troopGraphic)
    {
        troopGraphic.sprite = MyDeadSprite;
        healthBar.SetActive(false);
        furyBar.SetActive(false);
    }

    public void GainFury(int furyGained)
    {
        // For example, max 50, current 45 and a gain of 10 becomes a gain of 5, ending at 50.
        if (furyGained + currentFury > maxFury)
        {
            furyGained = maxFury - currentFury;
        }

        currentFury += furyGained;
    }

    public void SpendFury(int furySpent)
    {
        // For example, current 3 and a spend of 5 becomes a spend of 3, ending at 0.
        if (currentFury - furySpent < 0)
        {
            furySpent = currentFury;
        }

        currentFury -= furySpent;
    }

    public void InitStats(GameObject character, HealthManager hManager, FuryManager fManager, CharacterStats cStats, int pos)
    {
        // When the counter is not zero, every stat, the position and the owner keep their previous
        // values and pos is ignored.
        if (MyBattlesCounter == 0)
        {
            // Healths
            MyCurrentHealth = (int)(MyHealthMultiplier * hManager.currentHealth);
            // Health 80 × multiplier 1.5 gives 120, truncated toward zero. Max starts equal to
            // current, so the troop begins at full health.
            MyMaxHealth = MyCurrentHealth;

            // Furys
            MyCurrentFury = (int)(MyFuryMultiplier * fManager.currentFury);
            // The pool is based on the manager's current fury, not its max, so a character
            // arriving with spent fury gets a smaller pool.
            MyMaxFury = MyCurrentFury;

            // Agilitys
            MyAgility = (int)(MyAgilityMultiplier * cStats.getAgility());

            // Damages
            MyCurrentDamage = (int)(MyDamageMultiplier * cStats.getDmg());

            // Defenses
            MyCurrentDefense = (int)(MyDefenseMultiplier * cStats.getDefense());

            MyPosition = pos;
            isAlive = true;

            // Only the Player tag gives a player-owned troop; any other tag, untagged included,
            // counts as enemy.
            if (character.tag == "Player")
            {
                owner = Owner.player;
            }
            else
            {
                owner = Owner.enemy;
            }
        }
    }

    public void DamageTroop(int damage)
    {
        // Damage above remaining health is cut down to it, so 7 health and 10 damage leaves 0. A
        // negative damage value raises health with no cap.
        if (MyCurrentHealth - damage < 0)
        {
            damage = MyCurrentHealth;
        }

        MyCurrentHealth -= damage;
    }
}
