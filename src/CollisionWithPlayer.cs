using UnityEngine;

public class CollisionWithPlayer : MonoBehaviour
{
    public string NewSceneName;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only an enemy that is not defeated starts a battle, and only while the player is not
        // immune.
        if (collision.gameObject.tag.Equals("Player") && !gameObject.GetComponent<EnemyController>().defeated)
        {
           // Clearing firstTimeScene makes EnemyDontDestroyOnLoad destroy the scene's fresh enemy
           // copies when the scene loads again.
           if (!PlayerController.MyInstance.IsInmune)
            {
                GameObject.FindWithTag("DataStore").GetComponent<DataStore>().firstTimeScene = false;

                // Hay un conflicto entre iniciar la battalla con dos enemigos o mas
                tag = "EnemyInBattle";

                // Deshabilita el movimiento de los enemigos para Battle
                transform.GetComponent<EnemyController>().StopMoving();
                // Deshabilita el movimiento del jugador para Battle
                PlayerController.MyInstance.StopMoving();
                LevelChanger.MyInstance.ChangeScene("Battle");
            }
        }
    }
}
