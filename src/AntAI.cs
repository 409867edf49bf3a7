/*
 * Moves an agent back and forth between two points on the NavMesh. `goEnd` tracks which point is
 * the current target. Each frame, the distance to that target is checked, and the agent swaps
 * targets once it is within `turnDist`. The object is destroyed when a particle hits it.
 */
using UnityEngine;

public class AntAI : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;
    private NavMeshAgent nma;
    private bool goEnd;
    public float turnDist;

    private void Start()
    {
        goEnd = true;
        // This replaces any inspector value, so the swap happens within half a unit.
        turnDist = 0.5f;
        nma = GetComponent<NavMeshAgent>();
        nma.destination = endPoint.position;
    }

    private void Update()
    {
        float dist;
        if (goEnd)
        {
            dist = Vector3.Distance(transform.position, endPoint.position);
        }
        else
        {
            dist = Vector3.Distance(transform.position, startPoint.position);
        }

        if (dist < turnDist)
        {
            if (goEnd)
            {
                nma.destination = startPoint.position;
            }
            else
            {
                nma.destination = endPoint.position;
            }
            // Flipping the flag here keeps the measured point and the NavMesh destination the
            // same.
            goEnd = !goEnd;
        }
    }

    private void OnParticleCollision(GameObject other)
    {
        print("Collided with mortein");
        Destroy(this.gameObject);
    }
}
