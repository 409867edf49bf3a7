/*
 * Sends an NPC with a NavMeshAgent to Target. When it gets within 2 units, it shows a dialog
 * asking for a book, stops its walk animation and hides the dialog 3 seconds later through
 * setFalse. The Animator float motion is 1 while active and 0 otherwise, and nearPlayer latches so
 * the arrival dialog fires only once.
 */
using UnityEngine;

public class BookFind : MonoBehaviour {


    public Transform Target;
    NavMeshAgent _agent;
    Animator _ani;

    public bool active;
    bool nearPlayer;
	// Use this for initialization
	void Start ()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        // Target must already be assigned when Start runs, because the destination is taken once
        // from its position here.
        SetTarget(Target);
	}

    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);
        _agent.SetDestination(target.position);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (active)
        {
            _ani.SetFloat("motion", 1);
            if (Vector3.Distance(transform.position, Target.position) < 2 && !nearPlayer)
            {
                Invoke("setFalse", 3);
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Can You find me History Book Father");
                nearPlayer = true;
                _ani.SetFloat("motion", 0);
                active = false;
            }
        }
        else
        {
            _ani.SetFloat("motion", 0);
        }

	}
    /// <summary>
    /// A trigger contact with a Player-tagged collider repeats the request on every entry, with no
    /// latch, and each entry schedules its own hide.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Can You find me History Book Father");
            Invoke("setFalse", 3);
        }
    }
    void setFalse()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "There is fire in the kitchen");
    }
}
