/*
 * Runs a fetch behaviour for a cat, starting only when SetTarget is called from outside. The cat
 * runs to the ball in Target, carries it in catMout, and returns it to Player. gotBall chooses the
 * destination each frame, and bringBack ends the run and reports to PlayTask once.
 */
using UnityEngine;

public class CatBallTask : MonoBehaviour {

    public Transform Target;
    public Transform Player;
    public Transform catMout;

    NavMeshAgent _agent;
    Animator _ani;

    public bool active;
    bool bringBack;
    bool gotBall;
    // Use this for initialization
    void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
    }

    /// <summary>
    /// Start does not call this, so the cat stays idle, with motion at 0, until some other code
    /// sets it active.
    /// </summary>
    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);
        _agent.SetDestination(target.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            _ani.SetFloat("motion", 1);
            if (!gotBall)
            {
                // The destination is refreshed every frame, so the cat tracks a ball or player
                // that is still moving.
                SetTarget(Target);
            }
            if (gotBall)
            {
                SetTarget(Player);
            }
            // Within 2 units the ball becomes kinematic and is parented to catMout at local zero,
            // so it rides in the mouth instead of being pushed by physics. Target must carry a
            // Rigidbody.
            if(Vector3.Distance(transform.position, Target.position) <2 && !gotBall)
            {
                Target.GetComponent<Rigidbody>().isKinematic = true;
                Target.transform.SetParent(catMout);
                Target.transform.localPosition = Vector3.zero;
                gotBall = true;
            }
            // Once back within 2 units of Player, the run ends: active is cleared, PlayTask is
            // told the ball is back, and the agent is halted.
            if(gotBall && !bringBack && Vector3.Distance(transform.position, Player.position)< 2)
            {
                bringBack = true;
                active = false;
                FindObjectOfType<PlayTask>().GotBackBall();
                _agent.Stop();
            }
        }
        else
        {
            _ani.SetFloat("motion", 0);
        }

    }
}
