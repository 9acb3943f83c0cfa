/*
 * Sets the "Hurted" animator flag each frame. It is on while the Player's health is at or below
 * initPercentage of its max, and off otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIHurtEffect : MonoBehaviour
{
    [SerializeField]
    private int initPercentage = 37;
    private Image hurtImage;
    private Animator animator;
    private HealthManager playerHealthManager;

    // Start is called before the first frame update
    void Start()
    {
        hurtImage = GetComponent<Image>();
        animator = GetComponent<Animator>();
        // Needs an object tagged Player with a HealthManager present when this starts.
        playerHealthManager = GameObject.FindWithTag("Player").GetComponent<HealthManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // With max 100 and 37%, the threshold is 37, so 37 health shows the effect and 38 does
        // not. The threshold is truncated to int, so max 50 gives 18.5, which becomes 18.
        if(playerHealthManager.currentHealth <= (int)((float)playerHealthManager.maxHealth*initPercentage/100.0f))
        {
            animator.SetBool("Hurted", true);
        }
        else
        {
            animator.SetBool("Hurted", false);
        }
    }
}
