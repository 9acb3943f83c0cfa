/*
 * Makes an NPC wander by alternating walk and wait phases, each timed by a countdown. A walk moves
 * in one of four axis directions picked at random. It ends when its timer runs out or the NPC
 * reaches the edge of NPCZone, if one is set. The wait keeps the NPC still until its timer
 * expires. With canMove off the NPC is frozen and instead turns its idle facing toward the player.
 */
using UnityEngine;

public class NPCMovement : MonoBehaviour
{
    private Rigidbody2D npcRigidbody;
    public bool canMove = true;
    public bool isWalking;
    public bool isTalking;
    public float walkCounter;
    private float waitCounter;
    public float speed = 1.5f;
    public float walkTime = 1.5f;
    public float waitTime = 3f;

    /// <summary>
    /// Order is right, up, left, down; currentDirection indexes into it.
    /// </summary>
    private Vector2[] walkingDirection = new Vector2[4] {
        new Vector2 (1,0), new Vector2 ( 0,1 ), new Vector2 ( -1,0 ), new Vector2 ( 0,-1 )
    };
    private Animator animator;
    private int currentDirection;

    public BoxCollider2D NPCZone;

    private OldDialogManager dialogManager;
    // Start is called before the first frame update
    void Start()
    {
        // Read every Update for dialogActive, so an OldDialogManager must exist in the scene.
        dialogManager = FindObjectOfType<OldDialogManager>();
        npcRigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        waitCounter = waitTime;
        walkCounter = walkTime;

        if(!canMove)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }

    private Vector2 GetDirectionToPlayer()
    {
        return (PlayerController.MyInstance.transform.position - transform.position).normalized;
    }


    // Update is called once per frame
    void Update()
    {
        if (!canMove)
        {
            animator.SetFloat("LastHorizontal", GetDirectionToPlayer().x);
            animator.SetFloat("LastVertical", GetDirectionToPlayer().y);
            return;
        }

        // isTalking stays set only while the old dialog is open.
        if(!dialogManager.dialogActive)
        {
            isTalking = false;
        }

        if ( isTalking )
        {
            StopWalking();
            return;
        }

        if (isWalking)
        {
            if(NPCZone != null)
            {
                // Touching or crossing any side of the zone bounds ends the walk.
                if (transform.position.x <= NPCZone.bounds.min.x || transform.position.x >= NPCZone.bounds.max.x
                    || transform.position.y <= NPCZone.bounds.min.y || transform.position.y >= NPCZone.bounds.max.y)
                    {
                    StopWalking();
                  }
            }

            npcRigidbody.velocity = walkingDirection[currentDirection] * speed;
            // Example: walkTime 1.5 at speed 1.5 covers about 2.25 units, then the NPC waits
            // waitTime seconds.
            walkCounter -= Time.deltaTime;
            if (walkCounter < 0)
            {
                StopWalking();
            }
        }
        else
        {
            npcRigidbody.velocity = Vector2.zero;

            waitCounter -= Time.deltaTime;

            if (waitCounter < 0)
            {
                StartWalking();
            }
        }

        animator.SetFloat("Horizontal", walkingDirection[currentDirection].x);
        animator.SetFloat("Vertical", walkingDirection[currentDirection].y);
        animator.SetFloat("LastHorizontal", walkingDirection[currentDirection].x);
        animator.SetFloat("LastVertical", walkingDirection[currentDirection].y);
        animator.SetBool("Walking", isWalking);
    }

    private void StartWalking()
    {
        isWalking = true;
        // Integer Random.Range excludes the upper bound, so this picks index 0 to 3.
        currentDirection = Random.Range(0, 4);
        walkCounter = walkTime;
    }

    private void StopWalking()
    {
        isWalking = false;
        animator.SetBool("Walking", false);
        // While talking this runs every frame, so the wait starts fresh once the dialog closes.
        waitCounter = waitTime;
        npcRigidbody.velocity = Vector2.zero;
    }
}
