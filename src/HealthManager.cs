/*
 * Tracks a character's current and maximum health, converting stamina to health at
 * StaminaHealthGain per point. When a Player-tagged object drops to zero or below, Update flags
 * the DataStore and deactivates the object. Other objects only have their health counted down
 * here.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public int maxHealth;
    public int currentHealth;
    public int expWhenDefeated;
    private GameObject DataStore;
    public int StaminaHealthGain = 10;
    public string EnemyName;
    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentHealth <= 0 && gameObject.tag.Equals("Player") )
        {
            GameObject.FindWithTag("DataStore").GetComponent<DataStore>().playerDefeated = true;
            gameObject.SetActive(false);
        }
    }

    public void DamageCharacter(int damage)
    {
        currentHealth -= damage;
    }

    public void HealCharacter(int health)
    {
        // Clamps healing to the missing amount, e.g. max 100, current 90 and heal 25 becomes 10.
        if (maxHealth < currentHealth + health)
        {
            health = maxHealth - currentHealth;
        }
        currentHealth += health;
    }

    public void UpdateMaxHealth(int newMaxHealth)
    {
        maxHealth = newMaxHealth;
        // Changing the maximum this way always refills health to the new value.
        currentHealth = maxHealth;
    }

    public void IncreaseMaxHealth(int stamina)
    {
        maxHealth += (stamina * StaminaHealthGain);
    }

    /// <summary>
    /// Returns only the stamina part of maximum health, e.g. stamina 3 gives 30 with the default
    /// gain; callers add the level base.
    /// </summary>
    public int GetMaxHealth(int stamina)
    {
        return stamina * StaminaHealthGain;
    }

    public void DecreaseMaxHealth(int stamina)
    {
        maxHealth -= (stamina * StaminaHealthGain);
        // Shrinking the maximum pulls current health down with it, so current never exceeds the
        // new cap.
        if(maxHealth < currentHealth)
        {
            currentHealth = maxHealth;
        }
    }

    public bool healthFull()
    {
        if (currentHealth == maxHealth)
        {
            return true;
        }
        return false;
    }
}
