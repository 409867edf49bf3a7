/*
 * Walks this NPC by nav mesh to target when WalkToTVLoudge is called. Within 0.5 units it snaps to
 * the target's position and rotation, sits, sets reached for TVTurnOn and disables itself.
 */
using UnityEngine;

public class PresentsTaskNPC : MonoBehaviour
{
	public Transform target;
	public bool reached;


	public void WalkToTVLoudge (){
		GetComponent<Animator> ().SetTrigger ("walk");
		GetComponent<NavMeshAgent> ().SetDestination (target.position);

	}

	void Update ()
	{
		if ((Vector3.Distance (target.position, transform.position) < 0.5f) && !reached) {
			reached = true;
			GetComponent<NavMeshAgent> ().enabled = false;
			transform.position = target.position;
			transform.localEulerAngles = target.localEulerAngles;
			GetComponent<Animator> ().SetTrigger ("sit");
            this.enabled = false;
		}
	}
}
