/*
 * Ends a battle once the fade finishes. It resumes every undefeated enemy tagged Enemy. If the
 * battle enemy is undefeated it resumes too; otherwise the player gets its experience and its name
 * goes to the old quest manager. Then the battle enemy is retagged, the player's next place name
 * is set to None, the player can move again and the configured level loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleLevelChanger : MonoBehaviour
{
    public Animator animator;
    private GameObject theEnemy;


    private EnemyController enemyController;
    private HealthManager enemyHealthManager;

    public string newLevelName;

    private OldQuestManager manager;

    private GameObject[] enemies;

    private void Start()
    {
        // Exactly one object tagged EnemyInBattle is expected; its controller and health manager
        // are cached for OnFadeComplete.
        theEnemy = GameObject.FindWithTag("EnemyInBattle");
        enemyController = theEnemy.GetComponent<EnemyController>();
        enemyHealthManager = theEnemy.GetComponent<HealthManager>();
        manager = FindObjectOfType<OldQuestManager>();
    }

    void OnFadeComplete()
    {

        PlayerController.MyInstance.CompleteInmunityTimeCounter();
        // The battle enemy still carries the EnemyInBattle tag here, so it is left out of this
        // loop and handled separately below.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (var item in enemies)
        {
            if(!item.GetComponent<EnemyController>().defeated)
            {
                item.GetComponent<EnemyController>().ContinueMoving();
            }
        }

        if(!enemyController.defeated) {
            enemyController.ContinueMoving();
            }
            else
            {
                PlayerController.MyInstance.gameObject.GetComponent<CharacterStats>().AddExperience(enemyHealthManager.expWhenDefeated);

                manager.enemyKilled = enemyHealthManager.EnemyName;
            }

            // Back to Enemy, the tag the loop above searches, so later searches treat it as an
            // ordinary enemy again.
            GameObject.FindWithTag("EnemyInBattle").tag = "Enemy";

            PlayerController.MyInstance.MyNextPlaceName = "None";

            PlayerController.MyInstance.ContinueMoving();

            SceneManager.LoadScene(newLevelName);
    }
}
