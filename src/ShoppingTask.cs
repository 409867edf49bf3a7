/*
 * Runs the scripted start of the shopping trip: the TV is toggled at startup, a navmesh agent
 * walks to a first marker, a TV switch call sends it to a second one, and a later call shows the
 * TV remark and hands off to the NPC follow step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class ShoppingTask : MonoBehaviour
{
	private GameObject player;
	private NavMeshAgent womanNavMeshAgent;
	private float checkingDistance = 0.3f;
	public GameObject Dad;
	public GameObject pos1, pos2, tvSwitch;
	private bool followMan;
	// Use this for initialization
	void Start ()
	{
		FindObjectOfType<TvTask> ().SwitchOnOrOff ();
		player = GameObject.FindWithTag ("Player");

		
		// The agent reference stays unset when the assigned character has no NavMeshAgent, and the
		// later movement calls use it.
		if (Dad.GetComponent<NavMeshAgent> ()) {
			womanNavMeshAgent = Dad.GetComponent<NavMeshAgent> ();

		}
		
	}

	void Update ()
	{
		if (followMan) {
			if (womanNavMeshAgent.velocity.magnitude != 0) {
				Dad.GetComponent<Animator> ().SetBool ("ToWalking", true);
			} else {
				Dad.GetComponent<Animator> ().SetBool ("ToWalking", false);
			}
			womanNavMeshAgent.destination = player.transform.position;
		}
	}

	/// <summary>
	/// Opens the TV switch, reveals the first marker and disables this trigger and the use button
	/// so the behavior starts once; the alarm sound follows 1 s later.
	/// </summary>
	public void StartBehavior ()
	{
		Invoke ("playFireAlarmSound", 1F);
		tvSwitch.GetComponent<BoxCollider> ().enabled = true;
		pos1.SetActive (true);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		


		Dad.GetComponent<Animator> ().SetBool ("ToWalking", true);
		Dad.GetComponent<NavMeshAgent> ().enabled = true;
		womanNavMeshAgent.SetDestination (pos1.transform.position);
		womanNavMeshAgent.Resume ();
	}
	private void playFireAlarmSound(){
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.FIREALARMSOUND);
	}

	/// <summary>
	/// TvSwitch starts this after the TV goes off; it waits 2 s before sending the agent to the
	/// second marker.
	/// </summary>
	public IEnumerator StartSecondBehavior ()
	{
		yield return new WaitForSeconds (2f);
		Dad.GetComponent<Animator> ().SetBool ("ToWalking", true);
		pos2.SetActive (true);
		womanNavMeshAgent.SetDestination (pos2.transform.position);
		womanNavMeshAgent.Resume ();
	}

	public IEnumerator StartFinalBehavior ()
	{
		yield return new WaitForSeconds (2f);
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Oh! What happened to the TV.");
		Invoke ("FollowMom", 3F);
	}

	/// <summary>
	/// Runs 3 s after the TV remark; its line is hidden 2 s later, while the follow behavior starts
	/// at once.
	/// </summary>
	void FollowMom ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Let's go out for shopping.");
		Invoke ("stopDialogue", 2F);
		FindObjectOfType<NPCFollow> ().StartBehavior ();

	}
	private void stopDialogue(){
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, string.Empty);
	}
}
