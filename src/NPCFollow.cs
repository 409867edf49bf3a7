/*
 * Controls a companion NPC that either walks first to startTarget or follows the player. With
 * startTarget set, the camera follows the NPC and the player is marked busy. Touching a trigger
 * whose name contains "Start" shows a request, and 4 seconds later startTarget is cleared and
 * following begins. Each frame, the walk or run animation and the agent speed follow the player's
 * run state, and the destination is refreshed to the player's GirlFollowPoint.
 */
using UnityEngine;

public class NPCFollow : MonoBehaviour
{

    public bool startWalking;
    GameObject player;
    public NavMeshAgent npcAgent;
    /// <summary>
    /// When true, the per-frame follow destination is not refreshed, leaving the agent on whatever
    /// destination it already holds.
    /// </summary>
    public bool BusCheck;
    public Transform startTarget;

    public float runSpeed = 3.5f;
    public float walkSpeed = 1.4f;

    void Awake()
    {
        // Awake runs before other objects' Start, so the camera target is set before play; the NPC
        // needs a child named CamPosition.
        if (startTarget)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().target = transform.Find("CamPosition");
        }
    }

    void OnEnable()
    {
        // Re-enables the agent whenever the object is reactivated, so navigation resumes after the
        // object was switched off.
        GetComponent<NavMeshAgent>().enabled = true;
    }

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        npcAgent = gameObject.GetComponent<NavMeshAgent>();
        if (startTarget)
        {
            npcAgent.destination = startTarget.position;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        }

    }

    void Update()
    {
        if (startWalking)
        {
            // Counts as stopped when speed is at most 0.05 or the agent is within stoppingDistance
            // + 0.15. With stoppingDistance 1, the NPC goes idle at 1.15 units from its goal even
            // if still moving.
            if (npcAgent.velocity.magnitude <= 0.05f || npcAgent.remainingDistance <= npcAgent.stoppingDistance + 0.15f)
            {
                gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
                gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
            }
            else if (player.GetComponent<PlayerController>().isRun)
            {
                gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
                gameObject.GetComponent<Animator>().SetBool("ToRunning", true);
                npcAgent.speed = runSpeed;
            }
            else
            {
                gameObject.GetComponent<Animator>().SetBool("ToWalking", true);
                gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
                npcAgent.speed = walkSpeed;
            }

            // Following is skipped while startTarget is set, so the intro walk keeps its
            // destination until ShowLevelTaskDetail clears it.
            if (!BusCheck && startTarget == null)
            {
                npcAgent.SetDestination(player.transform.FindChild("GirlFollowPoint").position);
            }
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
            gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
        }
    }

    /// <summary>
    /// Resuming the agent matters when something has stopped it; setting startWalking alone would
    /// not restart movement.
    /// </summary>
    public void StartBehavior()
    {
        startWalking = true;
        npcAgent.Resume();
    }

    void OnTriggerEnter(Collider other)
    {
        // The startTarget check makes the intro dialog fire only while the NPC is still on its
        // intro walk.
        if (other.gameObject.name.Contains("Start") && startTarget!=null)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Mom its cold outside. Get me some warm clothes");
            transform.LookAt(GameObject.FindWithTag("Player").transform);
            Invoke("ShowLevelTaskDetail", 4);
        }
    }

    /// <summary>
    /// Closes the dialog and switches the NPC from intro mode to following. The level's task panel
    /// is shown only if a Level1Manager is in the scene.
    /// </summary>
    void ShowLevelTaskDetail()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        startTarget = null;
        startWalking = true;
        Level1Manager s = FindObjectOfType<Level1Manager>();
        if (s)
        {
            s.ShowLevelTaskDetail();
        }
    }
}
