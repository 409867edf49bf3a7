/*
 * Drives the player each frame from touch-control input. `Update` fills `x` as turn input and `y`
 * as forward input, then `Move` pushes the `CharacterController` along its facing direction and
 * `Rotate` turns its yaw. `isBusy` and `isActive` gate all of this, and tasks such as the barbecue
 * set `isBusy` to freeze the player. `isRun` picks `Runspeed` or `Walkspeed` and also swaps the
 * run button's sprite. In Level1, the walk and swipe tutorials are also driven from here.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool isActive;
    public bool isBusy;
    public bool isRun;
    public Transform CamFollow;
    public float Walkspeed = 1.5f;
    public float Runspeed = 3.5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;

    private CharacterController CharController;
    private Vector3 moveDirection = Vector3.zero;
    private Animator ani;

    private float x, y, final;
    public GameObject target;

    private bool walk_tutorial;
    

    /// <summary>
    /// Runs from the inspector context menu. It enables the `NavMeshAgent` and sends it to
    /// `target`.
    /// </summary>
    [ContextMenu("MoveToTarget")]
    public void StartNagAgent()
    {
        NavMeshAgent agent = transform.GetComponent<NavMeshAgent>();
        agent.enabled = true;
        agent.destination = target.transform.position;

    }

    // Use this for initialization
    private void Start()
    {
        print(gameObject.name);
        SmoothFollow sm = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        // A camera target already set elsewhere is left in place.
        if (sm.target == null)
        {
            sm.target = CamFollow;
        }
        CharController = GetComponent<CharacterController>();
        ani = GetComponent<Animator>();

        isActive = true; //is active for course interactions
        isBusy = false; // to lock playercontroller if do some work

        if (Constants.selectedLevel == LevelType.Level1 && !walk_tutorial)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Level1, true);
        }
        if (Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Level2, true);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        x = y = 0;

        // Falling below y = -1 snaps the player back up to y = 0 at the same x and z.
        if (transform.position.y < -1)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }

        if (isActive && isBusy == false)
        {
            // `x` and `y` were just zeroed, so this block runs every frame.
            if (x == 0 && y == 0)
            {
                // When "Ct1" exists, the joystick gives both axes, with touch swipes adding a
                // fifth of their value to turning. Otherwise turning is the horizontal axis
                // divided by 5, and forward comes only from the "Up" button.
                if (GameObject.Find("Ct1") != null)
                {
                    x = ETCInput.GetAxis("Horizontal") + (ETCInput.GetAxis("HorizontalTouch") / 5);
                    y = ETCInput.GetAxis("Vertical");
                }
                else
                {
                    x = ETCInput.GetAxis("Horizontal");
                    x = x / 5;
                    Button();
                }
            }

            // Any positive forward input is rounded up to full speed, for example 0.3 becomes 1
            // when walking or 2 when running. Negative values are left as they are.
            if (y > 0)
            {
                if (isRun)
                {
                    y = 2f;
                }
                else
                {
                    y = 1f;
                }
            }

            // While an active `LawnMowerTask` is the use target, turning drops to a sixth.
            if (GetComponent<InteractionManager>().ToUse != null)
            {
                if (GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>() != null)
                {
                    if (GetComponent<InteractionManager>().ToUse.GetComponent<LawnMowerTask>().isActiveAndEnabled)
                    {
                        x = x / 6;
                    }
                }
            }

            Move();
            Rotate();
        }
    }

    private void Button()
    {
        if (ETCInput.GetButton("Up"))
        {
            if (isRun)
            {
                y = 2f;
            }
            else
            {
                y = 1f;
            }
        }
        else
        {
            y = 0;
        }
    }

    private void Move()
    {
        // Direction is recomputed only on the ground. In the air, the last direction carries on
        // while gravity keeps adding up in `moveDirection.y`.
        if (CharController.isGrounded)
        {
            moveDirection = new Vector3(0, 0, y);
            moveDirection = transform.TransformDirection(moveDirection);

            // `walk_tutorial` is set only in Level1, so other levels call this on every grounded
            // frame with no effect.
            if (!walk_tutorial)
            {
                WalkTutorialEnd();
            }
            if (y > 0)
            {

                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PLAYERRUNSOUND);
                // For example, walking gives 1 × 1.5 = 1.5 units per second, and running gives 2 ×
                // 3.5 = 7.
                moveDirection *= RunToggle(); //sets different speed depends if run/walk toggle set
            }
            else
            {
                // Zero input gives zero. Backward input moves at 30% speed, for example -1 × 1.5 ×
                // 0.3 = -0.45 when walking.
                moveDirection *= RunToggle() * 0.3f;
            }

            if (Input.GetButton("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
        }

        MoveAnimation(y);

        moveDirection.y -= gravity * Time.deltaTime;

        CharController.Move(moveDirection * Time.deltaTime);
    }

    private void Rotate()
    {
        SwipTutorialEnd();
        // Yaw changes by `x` times the current speed in degrees each frame, for example 0.2 × 1.5
        // = 0.3 degrees when walking.
        CharController.transform.localEulerAngles = new Vector3(0, CharController.transform.localEulerAngles.y + (x * RunToggle()), 0);
    }

    private void MoveAnimation(float value)
    {
        // This eases the "motion" parameter toward the input. At 60 fps, it covers about 6.7% of
        // the remaining gap each frame.
        final = Mathf.Lerp(final, value, Time.deltaTime * 4.0f);
        ani.SetFloat("motion", final);
    }

    private float RunToggle()  //toggles walk/run speed
    {
        if (isRun)
        {
            return Runspeed;
        }
        return Walkspeed;
    }

    /// <summary>
    /// The button shows the mode a press would switch to: the walk sprite while running, the run
    /// sprite while walking.
    /// </summary>
    public void ToggleRun()
    {
        isRun = !isRun;
        if (isRun)
        {
            SingletonForScripts<References>.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = SingletonForScripts<References>.Instance.walkSprite;
        }
        else
        {
            SingletonForScripts<References>.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = SingletonForScripts<References>.Instance.runSprite;
        }
    }

    /// <summary>
    /// In Level1 this fires on the first grounded frame. It marks walking as learned and shows the
    /// swipe prompt.
    /// </summary>
    private void WalkTutorialEnd()
    {
        if (Constants.selectedLevel == LevelType.Level1)
        {
            walk_tutorial = true;
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, true);
        }
    }

    private void SwipTutorialEnd()
    {
        if (Constants.selectedLevel == LevelType.Level1)
        {

            // The swipe prompt is hidden once the turn input goes past ±0.5 in Level1.
            if ((x > 0.5f) || (x < -0.5f))
            {
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.swipe, false);
            }
        }
    }
}
