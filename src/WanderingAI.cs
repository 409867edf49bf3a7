/*
 * Makes an agent wander between random NavMesh points within wanderRadius of its current position.
 * Once enableNavmesh is set and the agent comes within 3 units of the current point, Update picks
 * the next point and sends the agent there. The isMove flag is cleared during that choice and set
 * again afterwards, so Update skips frames while it is false.
 */
using UnityEngine;

public class WanderingAI : MonoBehaviour
{
    public float wanderRadius = 50;
    public bool isMove = true;
    public bool enableNavmesh;
    NavMeshAgent agent;
    Animator _ani;
    private float timer;
    public bool isOccupied;
    private Vector3 newPos;
    private void Start()
    {
        _ani = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        isOccupied = false;
        isMove = true;
        _ani.SetFloat("motion", 1f);
        newPos = RandomNavSphere(transform.position, wanderRadius, 3);
        agent.SetDestination(newPos);
        
    }
    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so this method fetches its own
    /// components instead of relying on Start.
    /// </summary>
    private void OnEnable()
    {
        isMove = true;
        agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
        _ani.SetFloat("motion", 1f);
        newPos = RandomNavSphere(transform.position, wanderRadius, -1);
        agent.SetDestination(newPos);

    }
    void Update()
    {
        if (!enableNavmesh)
        {
            return;
        }
        if (!isMove)
        {
            return;
        }
        if (Vector3.Distance(transform.position, newPos) < 3)
        {
            isMove = false;
            setNextPosition();
        }
    }
    /// <summary>
    /// Adds a random offset inside a sphere of radius dist to origin, then snaps it to the nearest
    /// NavMesh point within dist on the areas in layermask. For example, origin (10,0,10) and dist
    /// 50 can sample as far as 50 units away.
    /// </summary>
    public Vector3 RandomNavSphere(Vector3 origin, float dist, int layermask)
    {
        Vector3 randDirection = Random.insideUnitSphere * dist;

        randDirection += origin;

        NavMeshHit navHit;

        NavMesh.SamplePosition(randDirection, out navHit, dist, layermask);


        return navHit.position;
    }
    void setNextPosition()
    {
        newPos = RandomNavSphere(transform.position, wanderRadius, -1);
        agent.SetDestination(newPos);
        isMove = true;
    }
}
