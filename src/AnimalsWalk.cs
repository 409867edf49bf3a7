using UnityEngine;

/// <summary>
/// Only caches the agent and animator; it moves nothing itself.
/// </summary>
public class AnimalsWalk : MonoBehaviour
{
    private NavMeshAgent _agent;
    private Animator _ani;

    private float randomwait;
    private Vector3 RandomPoint;

    // Use this for initialization
    private void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
