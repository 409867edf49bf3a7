using UnityEngine;

/// <summary>
/// The pet show: the player watches while the dog runs to the course (this object) and, once it
/// has reached it, on through the rings to the end ring, whose RingJump ends the task.
/// </summary>
public class PetShowTask : MonoBehaviour
{
    public GameObject Dog;
    public Transform end;
    public bool reached;

    void Start()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        Dog.GetComponent<Animator>().SetBool("dogRun", true);
        Dog.GetComponent<NavMeshAgent>().SetDestination(transform.position);
    }

    void Update()
    {
        if (!reached && Vector3.Distance(Dog.transform.position, transform.position) < 1)
        {
            reached = true;
            Dog.GetComponent<NavMeshAgent>().SetDestination(end.position);
        }
    }
}
