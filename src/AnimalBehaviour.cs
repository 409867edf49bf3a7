/*
 * Moves an animal over the navigation mesh. When Walking is set, it wanders between random
 * destinations and switches between walk and run as the player enters or leaves its trigger.
 * Greet_Reply and Help_Reply show a reply through ChatManager, turn the animal toward the player,
 * stop it and mark it busy for 5 seconds.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class AnimalBehaviour : MonoBehaviour
{

    /// <summary>
    /// Optional parent whose child transforms are the wander destinations; when it is null,
    /// FindPoint samples a destination around the animal instead.
    /// </summary>
    public Transform PointsArray;
	private NavMeshAgent  _agent;
    private Animator _anim;
    /// <summary>
    /// Current destination; LateUpdate compares the animal's position with it to decide when to
    /// pick the next one.
    /// </summary>
    private Vector3 point1;

    public bool Walking = false;
    public bool isBully { get; set; }

    private bool isBusy { get; set; }
    
    public bool isSitting = false;

    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _anim = GetComponent<Animator>();
        _agent.angularSpeed = 300;
		
		if(Walking)
		{
        	SetWalk();
        	SetNextPoint();
		}
		else if(isSitting)
		{
			_anim.SetFloat("motion",1);
		}
    }
	
	/// <summary>
	/// Stops the agent by setting its speed to 0, while still firing the Walk trigger.
	/// </summary>
	void SetIdel()
	{
		_anim.SetTrigger("Walk");
        _agent.speed = 0;		
	}
    void SetWalk()
    {
        _anim.SetTrigger("Walk");
        _agent.speed = 0.5f;
    }
    void SetRun()
    {
        _anim.SetTrigger("Run");
        _agent.speed = 3;
    }

    void MoveToPoint(Vector3 point)
    {
        if (_agent.isActiveAndEnabled)
        {
            _agent.SetDestination(point);
        }
    }

    void SetNextPoint()
    {
        if (PointsArray != null)
        {
            // Random.Range with int arguments excludes the upper bound, so any child from 0 to
            // childCount - 1 can be chosen.
            point1 = PointsArray.GetChild(UnityEngine.Random.Range(0, PointsArray.childCount)).position;
            MoveToPoint(point1);
        }
        else
        {
            point1 = FindPoint();
            MoveToPoint(point1);
        }
    }

    void LateUpdate()
    {
        if (!Walking)
            return;

        // Being within 2 units of point1 counts as arrived; because Talk sets point1 to the
        // current position, the next LateUpdate of a walking animal picks a fresh destination.
        if (Vector3.Distance(transform.position, point1) < 2f)
            SetNextPoint();
    }

    void OnTriggerEnter(Collider other)
    {
        if (!Walking)
            return;

        if (other.gameObject.CompareTag("Player"))
            SetRun();
    }

    void OnTriggerExit(Collider other)
    {
        if (!Walking)
            return;

        if (other.gameObject.CompareTag("Player"))
            SetWalk();
    }

    public void Greet_Reply(int Random_No_From_Player)
    {
        int Total = 0;
        int Reply_Index_to_show = 0;

        string Current_Reply = string.Empty;
        Dialouges.Data my_Data = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;

        // Range(0, 3) yields 0, 1 or 2, so a negative reply is chosen one time in three; otherwise
        // the player's number selects the positive reply at that index.
        if (Random.Range(0, 3).Equals(0))
        {
            Total = my_Data.Greet_Negative_Replies.Count;
            Reply_Index_to_show = Random.Range(0, Total);
            Current_Reply = my_Data.Greet_Negative_Replies[Reply_Index_to_show].my_Dialouge;
        }
        else
        {
            Current_Reply = my_Data.Greet_Positive_Replies[Random_No_From_Player].my_Dialouge;
        }

        GetComponent<LookBehaviour>().LookTowardsPlayer();

        SingletonForScripts<ChatManager>.Instance.ShowDialog(transform.gameObject, Current_Reply, PositionSet.left, 5);

        SetIdel();
		
		isBusy = true;
		// ResetBusy runs 5 seconds later, matching the 5 passed to ShowDialog.
		Invoke("ResetBusy", 5);
    }

    void ResetBusy()
    {
		isBusy = false;
    }

    public void Help_Reply(int helpIndex)
    {
        int Total = 0;
        
        string Current_Reply = string.Empty;
        Dialouges.Data my_Data = SingletonForScripts<ChatManager>.Instance.gameObject.GetComponent<Dialouges>().Game_Dialouges;

        Total = my_Data.Help_Replies[Constants.selectedLevel].help_String.Count;
        int Reply_Index_to_show = Random.Range(0, Total);
        Current_Reply = my_Data.Help_Replies[Constants.selectedLevel].help_String[helpIndex];

        GetComponent<LookBehaviour>().LookTowardsPlayer();

        SingletonForScripts<ChatManager>.Instance.ShowDialog(transform.gameObject, Current_Reply, PositionSet.left, 5);

        SetIdel();

		isBusy = true;
		
		Invoke("ResetBusy", 5);
    }

    public void Talk()
    {
        point1 = this.transform.position;
    }

    Vector3 FindPoint()
    {
        // The offset is at most 39 units long, since the int overload of Range returns 5 to 39 and
        // insideUnitSphere has length at most 1.
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(5, 40);
        randomDirection += transform.position;

        NavMeshHit hit;
        // Snaps the random point to the nearest navmesh position within 10 units, on the areas the
        // agent may use.
        NavMesh.SamplePosition(randomDirection, out hit, 10, _agent.areaMask);
        return hit.position;
    }
}
