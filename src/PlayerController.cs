/*
 * Reads keyboard axes to move the player's Rigidbody2D and feeds the Animator. It also handles
 * running and a timed immunity window. A single instance survives scene loads: the first marks
 * itself created and is kept with DontDestroyOnLoad, and any later copy finds the singleton
 * already created and destroys itself. Other components stop and resume it through CanMove,
 * StopMoving and ContinueMoving. SpawnZone places it using MyNextPlaceName and MyLastMovement.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private static PlayerController instance;

    const string horizontal = "Horizontal";
    const string vertical = "Vertical";
    const string lastHorizontal = "LastHorizontal";
    const string lastVertical = "LastVertical";
    const string walkingState = "Walking";
    const string attackingState = "Attacking";

    /// <summary>
    /// Caches the first PlayerController found; since that one persists across scenes, later copies
    /// resolve to it.
    /// </summary>
    public static PlayerController MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PlayerController>();
            }
            return instance;
        }
    }

    [SerializeField]
    private float Speed;
    public bool running;
    [SerializeField]
    private float shiftSpeedMultiplier;
    private bool walking;

    private string nextPlaceName = "";
    private Vector2 lastMovement = new Vector2(0, -1);
    private bool created;

    private bool attacking;
    private bool inmune = true;
    [SerializeField]
    private float inmunityTime;
    private float inmunityTimeCounter;
    private bool defeated;

    private Animator animator;
    private Rigidbody2D playerRigidBody;

    private bool canMove;

    public Vector2 MyLastMovement
    {
        get
        {
            return lastMovement;
        }
        set
        {
            lastMovement = value;
        }
    }
    public string MyNextPlaceName
    {
        get
        {
            return nextPlaceName;
        }
        set
        {
            nextPlaceName = value;
        }
    }

    public bool IsCreated
    {
        get
        {
            return created;
        }
        set
        {
            created = value;
        }
    }
    public bool IsInmune
    {
        get { return inmune; }
    }

    public bool CanMove { get => canMove; set => canMove = value; }

    // Start is called before the first frame update
    void Start()
    {
        // For the first player MyInstance is this object, so created is false; in a later scene it
        // returns the persisted player, whose created is true.
        created = MyInstance.created;
        animator = GetComponent<Animator>();
        playerRigidBody = GetComponent<Rigidbody2D>();


        
        if (!created)
        {
            DontDestroyOnLoad(transform.gameObject);
            created = true; 
        }
        else
        {
            // Start keeps running after Destroy, which only takes effect at the end of the frame.
            Destroy(transform.gameObject);
        }
        inmunityTimeCounter = inmunityTime;
        canMove = true;
     }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftShift)|| Input.GetKeyDown(KeyCode.RightShift))
        {
            // Running needs more than 30 on the running slider; e.g. Speed 4 with multiplier 1.5
            // gives 6 until the key is released or the slider empties, and dividing then restores
            // 4.
            if (running == false && UIManager.MyInstance.MyPlayerRunningSlider.value > 30)
            {
                Speed *= shiftSpeedMultiplier;
                running = true;
            }
        }

        // Checked only while running, so speed is divided exactly once per multiply.
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift) || UIManager.MyInstance.MyPlayerRunningSlider.value == 0)
        {
            if (running == true)
            {
                Speed /= shiftSpeedMultiplier;
                running = false;
            }            
        }

        // Comes after the start-running check, so a press that just started running does not also
        // flash the slider.
        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) 
        {
            if (!running && UIManager.MyInstance.MyPlayerRunningSlider.value <= 30)
            {
                UIManager.MyInstance.StartFlashRunningSlider();
            }
        }


        // The immunity timer below is skipped while movement is disabled, so it pauses during that
        // time.
        if (canMove == false)
        {
            playerRigidBody.velocity = Vector2.zero;
            animator.SetBool(attackingState, false);
            animator.SetBool(walkingState, false);
            return;
        }

        walking = false;
     
        // Raw axis values past 0.5 count as input; normalizing keeps diagonal speed equal to
        // straight speed, e.g. (1,1) becomes about (0.71,0.71) times Speed.
        if ( Mathf.Abs(Input.GetAxisRaw(horizontal)) > 0.5f || Mathf.Abs(Input.GetAxisRaw(vertical)) > 0.5f) 
        {
            walking = true;
            lastMovement = new Vector2(Input.GetAxisRaw(horizontal), Input.GetAxisRaw(vertical));
            playerRigidBody.velocity = lastMovement.normalized * Speed;
        }


        if(!walking)
        {
            playerRigidBody.velocity = Vector2.zero;
        }


        animator.SetFloat(horizontal, Input.GetAxisRaw(horizontal));
        animator.SetFloat(vertical, Input.GetAxisRaw(vertical));
        animator.SetBool(walkingState, walking);
        animator.SetFloat(lastHorizontal, lastMovement.x);
        animator.SetFloat(lastVertical, lastMovement.y);

        // The exact match holds only right after Start or CompleteInmunityTimeCounter, before the
        // first decrement, which is why this check comes before it.
        if(inmunityTimeCounter == inmunityTime)
        {
            inmune = true;
        }

        if(inmunityTimeCounter >= 0 )
        {
            inmunityTimeCounter -= Time.deltaTime;
        }

        // Immunity lasts from a reset until the counter falls below zero, about inmunityTime
        // seconds of movable time.
        if(inmunityTimeCounter < 0)
        {
            inmune = false;
        }

 
    }

    public void StopMoving()
    {

        canMove = false;
        // FreezeAll also blocks outside pushes; ContinueMoving goes back to freezing only
        // rotation.
        playerRigidBody.constraints = RigidbodyConstraints2D.FreezeAll;
        canMove = false;
    }

    public void ContinueMoving()
    {
        playerRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        canMove = true;
    }

    public void CompleteInmunityTimeCounter()
    {
        inmunityTimeCounter = inmunityTime;
    }


}
