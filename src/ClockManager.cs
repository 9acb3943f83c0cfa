/*
 * Switches the battle between player and enemy turns and restarts the matching clock needle
 * animation. Ending the player turn clears playerTurn; ending the enemy turn first makes the enemy
 * attack, then gives the turn back.
 */
using UnityEngine;

public class ClockManager : MonoBehaviour
{
    private static ClockManager instance;
    private Animator animator;

    //Singleton
    public static ClockManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ClockManager>();
            }
            return instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = transform.GetComponent<Animator>();
    }

    public void OnPlayerTurnFadeComplete()
    {
        BattleManager.MyInstance.playerTurn = false;
        // Play with layer 0 and time 0 restarts the state from the beginning, even if it is
        // already playing.
        animator.Play("clock_needle_animation_enemy_turn", 0, 0);
    }

    public void OnEnemyTurnFadeComplete()
    {
        BattleManager.MyInstance.EndEnemyTurn();
        BattleManager.MyInstance.playerTurn = true;
        animator.Play("clock_needle_rotation", 0, 0);
    }
}
