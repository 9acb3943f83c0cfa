using UnityEngine;

/// <summary>
/// World enemy that walks toward the player while it may move, and can be looted once defeated.
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Set by BattleManager once the enemy's troops are dead; a defeated enemy starts no battle.
    /// </summary>
    public bool defeated;

    [SerializeField] private float speed;
    [SerializeField] private Item[] loot;

    private Rigidbody2D enemyRigidBody;
    private bool canMove = true;

    // Awake, so StopMoving works on an enemy spawned this frame.
    void Awake()
    {
        enemyRigidBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (canMove && !defeated)
        {
            Vector2 direction = PlayerController.MyInstance.transform.position - transform.position;
            enemyRigidBody.velocity = direction.normalized * speed;
        }
        else
        {
            enemyRigidBody.velocity = Vector2.zero;
        }
    }

    public void StopMoving()
    {
        canMove = false;
        enemyRigidBody.velocity = Vector2.zero;
        enemyRigidBody.constraints = RigidbodyConstraints2D.FreezeAll;
    }

    public void ContinueMoving()
    {
        enemyRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        canMove = true;
    }

    /// <summary>
    /// Only a defeated enemy gives its items, and it disappears; an undefeated one gives nothing.
    /// </summary>
    public void Loot()
    {
        if (defeated)
        {
            foreach (Item item in loot)
            {
                InventoryScript.MyInstance.AddItem(item);
            }
            Destroy(gameObject);
        }
    }
}
