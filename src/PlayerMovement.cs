/*
 * Feeds raw movement input to the Animator every frame: the current axes, a walking flag, and the
 * last direction held while walking.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float speed = 1f;
    private Animator animator;
    private bool walking;
    private Vector2 lastMovement;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        walking = false;

        // Walking needs an axis beyond 0.5 in either direction. lastMovement keeps its value while
        // idle, so after walking left it stays at (-1, 0).
        if(Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.5f || Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f)
        {
            walking = true;
            lastMovement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        }

        animator.SetFloat("Horizontal", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("Vertical", Input.GetAxisRaw("Vertical"));
        animator.SetFloat("LastHorizontal", lastMovement.x);
        animator.SetFloat("LastVertical", lastMovement.y);
        animator.SetBool("Walking", walking);
    }
}
