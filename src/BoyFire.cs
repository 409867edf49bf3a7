/*
 * Walks an NPC to Target with a NavMeshAgent and, on first coming within 2 units, shows a
 * kitchen-fire warning, sets the Animator motion float to 0 and clears active. setFalse closes the
 * box 3 seconds later. nearPlayer keeps the warning from firing again.
 */
using UnityEngine;

public class BoyFire : MonoBehaviour {

    public Transform Target;
    NavMeshAgent _agent;
    Animator _ani;

    public bool active;
    bool nearPlayer;
    // Use this for initialization
    void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        SetTarget(Target);
    }

    /// <summary>
    /// The destination is set once here, so a Target that later moves is not followed; the 2-unit
    /// check in Update still reads its current position.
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
            if (Vector3.Distance(transform.position, Target.position) < 2 && !nearPlayer)
            {
                Invoke("setFalse", 3);
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "There is fire in the kitchen");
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

    void setFalse()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "There is fire in the kitchen");
    }
}
