/*
 * Drives a NavMeshAgent toward the object tagged Player. While active, it re-aims at the target's
 * current position every frame and sets the animator's "motion" to 0 within one unit. Reaching a
 * BusStop trigger while active deactivates the NPC and increments Kids on a BusStopTask, if one
 * exists. From then on Update stops the agent each frame.
 */
using UnityEngine;

public class SchoolBusNpc : MonoBehaviour
{
    public Transform Target;
    private NavMeshAgent _agent;
    private Animator _ani;
    public bool active;
    private bool nearPlayer;

    private void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        Target = GameObject.FindWithTag("Player").transform;
        SetTarget(Target);
    }
    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);
        _agent.SetDestination(target.position);
    }
    private void Update()
    {
        if (active)
        {
            if (Vector3.Distance(transform.position, Target.position) < 1)
            {
                _ani.SetFloat("motion", 0);
            }
            else
            {               
                // Re-issuing the destination every frame lets the agent track a target that keeps
                // moving.
                SetTarget(Target);                
            }
        } else
        {
            _agent.Stop();
            _ani.SetFloat("motion", 0);
            nearPlayer = false;
        }
        
    }
    private void setFalse()
    {
        
    }



    private void OnTriggerEnter(Collider c)
    {
        // The active check means each NPC is counted at most once, unless SetTarget reactivates
        // it.
        if (c.gameObject.CompareTag("BusStop") && active)
        {
            active = false;
            if (FindObjectOfType<BusStopTask>())
            {
                FindObjectOfType<BusStopTask>().Kids++;
            }

        }

        

    }

   
}
