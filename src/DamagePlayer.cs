/*
 * On contact with an object tagged Player, hurts it by this object's damage minus the player's
 * defense for its current level. It also spawns a damage-number popup showing that amount.
 */
using UnityEngine;

public class DamagePlayer : MonoBehaviour
{
    public int damage;
    public GameObject damageNumber;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            var defenseToAdd = collision.gameObject.GetComponent<CharacterStats>().defenseLevels[collision.gameObject.GetComponent<CharacterStats>().currentLevel];

            // The same difference goes to the health manager and the popup, e.g. 10 − 3 = 7.
            collision.gameObject.GetComponent<HealthManager>().DamageCharacter(damage - defenseToAdd);
            GameObject clone = Instantiate(damageNumber, collision.gameObject.transform.position,
                Quaternion.Euler(Vector3.zero));
            clone.GetComponent<DamageNumber>().damagePoints = (damage - defenseToAdd);
        }
    }
}
