/*
 * Applies a weapon hit to Enemy-tagged colliders. Damage is the weapon's value plus the wielder's
 * level strength, taken from CharacterStats on the parent. It spawns a hurt effect when the hit
 * leaves the enemy at zero health or below, and a damage number on every hit.
 */
using UnityEngine;

public class WeaponDamage : MonoBehaviour
{
    public int damage;

    public GameObject hurtAnimation;
    public GameObject hitPoint;

    public GameObject damageNumber;

    public CharacterStats characterStats;

    // Start is called before the first frame update
    void Start()
    {
        characterStats = transform.parent.GetComponent<CharacterStats>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Stays 0 when no CharacterStats is found, so such hits deal no damage but still show a
        // number.
        int damageDealt = 0;

        if (collision.gameObject.tag.Equals("Enemy"))
        {
            if (characterStats != null)
            {
                // Example: damage 5 with strenghtLevels[2] = 3 at level 2 deals 8; equipment
                // strength is not added here.
                damageDealt = damage + characterStats.strenghtLevels[characterStats.currentLevel];
            }
            collision.gameObject.GetComponent<HealthManager>().DamageCharacter(damageDealt);
            if (collision.gameObject.GetComponent<HealthManager>().currentHealth <= 0)
            {
                Instantiate(hurtAnimation, hitPoint.transform.position, hitPoint.transform.rotation);
            }

            GameObject clone = Instantiate(damageNumber, hitPoint.transform.position, Quaternion.Euler(Vector3.zero));
            clone.GetComponent<DamageNumber>().damagePoints = damageDealt;
        }
     }
}
