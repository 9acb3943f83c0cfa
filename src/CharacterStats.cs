/*
 * Holds a character's level, experience and equipment stat bonuses, and turns them into totals.
 * Each frame Update checks whether current experience has reached the threshold for the current
 * level. If it has, it raises the level by one and pushes new maximum health and fury to the
 * sibling HealthManager and FuryManager. Equipment adds and removes armor and weapon bonuses
 * through paired Add/Decrease methods. The get methods combine those bonuses with per-level table
 * entries indexed by currentLevel. Start also spawns one child troop per prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public int currentLevel;
    public int currentExp;
    public int characterDmg;

    public string characterName;
    /// <summary>
    /// Per-level tables, all indexed by currentLevel; expToLevelUp[n] is the experience needed to
    /// leave level n, and its length caps the level.
    /// </summary>
    public int[] expToLevelUp;
    public int[] hpLevels;
    public int[] strenghtLevels;
    public int[] defenseLevels;
    public int[] furyLevels;

    public int armorDefense;
    public int armorStrength;
    public int armorStamina;
    public int armorAgility;

    public int weaponDmg;
    public int weaponStrength;
    public int weaponStamina;
    public int weaponAgility;

    /// <summary>
    /// Looked up on the same GameObject in Start; Update and resetStats call through them.
    /// </summary>
    private HealthManager healthManager;
    private FuryManager furyManager;

    [SerializeField]
    private GameObject[] troopsPrefab;
    [SerializeField]
    private List<GameObject> troops;

    public GameObject[] MyTroopsPrefab
    {
        get { return troopsPrefab; }
    }
    public List<GameObject> MyTroops
    {
        get { return troops; }
    }

    public GameObject levelUpBurst;

    void Start()
    {
        SetWeaponDamage(0);
        healthManager = GetComponent<HealthManager>();
        furyManager = GetComponent<FuryManager>();

        // Each prefab becomes a child named by its index, e.g. "Troop 0", and is appended to the
        // serialized troops list, keeping whatever that list already held.
        for(int i = 0; i < troopsPrefab.Length; i++)
        {
            GameObject troop = Instantiate(troopsPrefab[i], transform);
            troop.name = "Troop " + i;
            troops.Add(troop);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once the level reaches the table length there is no next threshold, so leveling stops
        // here.
        if(currentLevel >= expToLevelUp.Length)
        {
            return;
        }

        // currentExp is never reduced, so thresholds compare against total experience, and at most
        // one level is gained per frame. Example: with stamina bonuses 2 + 1 and StaminaHealthGain
        // 10, the new maximum health is 30 + hpLevels[new level], and UpdateMaxHealth also refills
        // current health.
        if(currentExp >= expToLevelUp[currentLevel])
        {
            currentLevel++;
            healthManager.UpdateMaxHealth(healthManager.GetMaxHealth(armorStamina + weaponStamina) + hpLevels[currentLevel]);
            furyManager.UpdateMaxFury(furyLevels[currentLevel]);

            // Reaching level 1 spawns no burst effect; every later level does.
            if (currentLevel != 1)
            {
                Instantiate(levelUpBurst, transform.position, Quaternion.Euler(Vector3.zero));
            }
        }
    }

    public void AddExperience(int exp)
    {
        currentExp += exp;
    }

    /// <summary>
    /// Sets maximum health and fury straight from the current level's tables, with no stamina
    /// bonus, and through UpdateMaxHealth refills health.
    /// </summary>
    public void resetStats()
    {
        healthManager.UpdateMaxHealth(hpLevels[currentLevel]);
        furyManager.UpdateMaxFury(furyLevels[currentLevel]);
    }

    public void SetWeaponDamage(int weaponDmg)
    {
        this.weaponDmg = weaponDmg;
    }


    public void AddArmorDefense(int armorDefense)
    {
        this.armorDefense += armorDefense;
    }

    public void DecreaseArmorDefense(int armorDefense)
    {
        this.armorDefense -= armorDefense;
    }

    public void AddArmorStrength(int armorStrength)
    {
        this.armorStrength += armorStrength;
    }

    public void DecreaseArmorStrength(int armorStrength)
    {
        this.armorStrength -= armorStrength;
    }

    public void AddWeaponStrength(int weaponStrength)
    {
        this.weaponStrength += weaponStrength;
    }

    public void DecreaseWeaponStrength(int weaponStrength)
    {
        this.weaponStrength -= weaponStrength;
    }






    public void AddArmorStamina(int armorStamina)
    {
        this.armorStamina += armorStamina;
    }

    public void DecreaseArmorStamina(int armorStamina)
    {
        this.armorStamina -= armorStamina;
    }

    public void AddWeaponStamina(int weaponStamina)
    {
        this.weaponStamina += weaponStamina;
    }

    public void DecreaseWeaponStamina(int weaponStamina)
    {
        this.weaponStamina -= weaponStamina;
    }




   

    public void AddArmorAgility(int armorAgility)
    {
        this.armorAgility += armorAgility;
    }

    public void DecreaseArmorAgility(int armorAgility)
    {
        this.armorAgility -= armorAgility;
    }

    public void AddWeaponAgility(int weaponAgility)
    {
        this.weaponAgility += weaponAgility;
    }

    public void DecreaseWeaponAgility(int weaponAgility)
    {
        this.weaponAgility -= weaponAgility;
    }



    /// <summary>
    /// Adds base, weapon damage and getStrength; e.g. 5 base + 3 weapon + (2 armor + 1 weapon + 4
    /// level strength) = 15.
    /// </summary>
    public int getDmg()
    {
        return this.characterDmg + this.weaponDmg + getStrength();
    }

    public int getStrength()
    {
        return this.armorStrength + this.weaponStrength + strenghtLevels[currentLevel];
    }

    /// <summary>
    /// Stamina and agility come only from equipment, with no level table.
    /// </summary>
    public int getStamina()
    {
        return this.armorStamina + this.weaponStamina;
    }

    public int getAgility()
    {
        return this.armorAgility + this.weaponAgility;
    }

    public int getDefense()
    {
        // Defense adds only armor and the level table; weapons contribute none.
        return this.armorDefense + defenseLevels[currentLevel];
    }
}
