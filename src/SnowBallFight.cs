/*
 * Controls one enemy in the snowball fight. StartFight schedules the first throw 4 to 6 seconds
 * out, and each throw schedules the next while the player's health is above 1. MakeSnowBall puts a
 * new ball in the hand, and ThrowSnowBall aims the hand at the player and launches the ball. The
 * second hit counts this enemy as killed and sends it running to RunPos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SnowBallFight : MonoBehaviour
{

	public GameObject snowball;
	public Transform hand;
	public Transform RunPos;

	private GameObject snow;
	private Vector3 speed;
	private PlayerSnowBall player;

	private int hit;

	public void StartFight ()
	{
		hit = 0;
		player = GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ();
		speed = new Vector3 (0f, 5f, -10f);

		// Random.Range with int arguments excludes 7, so the wait is 4, 5 or 6 seconds.
		float seconds = UnityEngine.Random.Range (4, 7);
		Invoke ("ThrowBallInit", seconds);

		if (GameObject.Find ("Arrow"))
			GameObject.Find ("Arrow").SetActive (false);
	}
	
	void ThrowBallInit ()
	{
		// Destroys any ball still left from the previous throw before a new one is made.
		Destroy (snow);
		GetComponent<Animator> ().SetTrigger ("ThrowSnowBall");
		// The collider centre is lowered during the wind-up; ThrowSnowBall raises it back to 0.8.
		GetComponent<BoxCollider> ().center = new Vector3 (0, -0.2f, 0);
	}

	public void MakeSnowBall ()
	{
		snow = Instantiate (snowball) as GameObject;
		snow.name = "CloneBoy";
		snow.transform.parent = hand;
		snow.transform.localPosition = new Vector3 (0, 0, 0);
	}
	
	public void ThrowSnowBall ()
	{
		GetComponent<BoxCollider> ().center = new Vector3 (0, 0.8f, 0);
		
		snow.transform.parent = null;
		hand.transform.LookAt(GameObject.FindGameObjectWithTag ("Player").transform);
		Vector3 throwSpeed = speed.magnitude * hand.forward;
		// Launches with the same strength as the player's throw, about 11.2, but adds 4.5 upward
		// instead of 2.
		throwSpeed.y += 4.5f;
		snow.GetComponent<Rigidbody> ().useGravity = true;
		snow.GetComponent<Rigidbody> ().AddForce (throwSpeed, ForceMode.Impulse);
		
		if (player.health > 1) {
			float seconds = UnityEngine.Random.Range (4, 7);
			Invoke ("ThrowBallInit", seconds);
		}
	}

	public void SnowballHit ()
	{
		hit++;
		// Only the second hit counts as a kill; later hits fall into the else branch and only play
		// Hit.
		if (hit == 2) {
			GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ().EnemyKilled ();
			GetComponent<Animator> ().SetTrigger ("Run");
			GetComponent<NavMeshAgent> ().destination = RunPos.position;
		} else {
			GetComponent<Animator> ().SetTrigger ("Hit");
		}
	}
}
