/*
 * Walks an NPC through the Positions waypoints in order with a NavMeshAgent. A waypoint counts as
 * reached within 0.3 units, and the next one is then loaded. After the last one, the NPC plays its
 * AudioSource when sound is enabled, sets motion to 0 and stops for good.
 */
using UnityEngine;

public class NpcWalk : MonoBehaviour {

    public Transform[] Positions;
    Animator _ani;
    NavMeshAgent _agent;
    Vector3 currentPosition;
    Vector3 CurrentEularAngle;
    bool canmove;
    bool stop;
    int i;
	// Use this for initialization
	void Start ()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        // Positions must hold at least one entry, as index 0 is read here.
        currentPosition = Positions[i].localPosition;
        canmove = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Distance is compared in local coordinates, both the NPC's and the waypoint's, against
	    // 0.3.
	    if(Vector3.Distance(transform.localPosition, currentPosition) < 0.3f && !stop)
        {
            NextPosition();
        }

        if(canmove)
        {
            _ani.SetFloat("motion", 1);
            _agent.SetDestination(currentPosition);
        }	
	}

    /// <summary>
    /// With 3 positions, arriving at index 2 makes i 3; 3 &gt; 3 fails, so the else branch ends the
    /// walk and stop blocks any further calls.
    /// </summary>
    void NextPosition()
    {
        i++;
        if(Positions.Length > i)
        {
            canmove = true;
            currentPosition = Positions[i].localPosition;
            CurrentEularAngle = Positions[i].localEulerAngles;   
        }
        else
        {
            if(UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            _ani.SetFloat("motion", 0);
            canmove = false;
            stop = true;
        }
    }

    public void PickInHand()
    {
        _ani.SetTrigger("pick");
    }

}
