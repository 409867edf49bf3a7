/*
 * Handles a thrown snowball. Its sphere collider is enabled after a delay, only for names
 * containing Clone: 1 second for names with Player, 3.5 seconds otherwise. Once out of the hand, a
 * contact hits the player or an enemy boy, depending on the thrower's name. It then hides the
 * mesh, shows the particle and is destroyed 2 seconds later. Touching an object whose name
 * contains Noman destroys it at once.
 */
using UnityEngine;

public class SnowballScript : MonoBehaviour
{
	public GameObject particle;
	
	private bool isCollided;

	void Start ()
	{
		if(name.Contains("Player")){
			Invoke("Ball",1f);

		}else{
			Invoke("Ball",3.5f);
		}
	}
	private void Ball(){
		if(name.Contains("Clone")){
			GetComponent<SphereCollider>().enabled=true;
		}
	}


	void OnTriggerEnter (Collider other)
	{
		// A ball still parented to a hand ignores all contacts until its thrower unparents it.
		if (transform.parent != null)
			return;

		// The player's balls are named ClonePlayer, so this name test keeps them from hitting the
		// player; the Boy test below does the same for enemy balls.
		if (other.gameObject.name == "SnowPlayer" && !gameObject.name.Contains ("Player")) {
			GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ().SnowballHit ();
			 GetComponent<MeshRenderer> ().enabled = false;
			particle.SetActive (true);
			// The 2-second delay lets the particle play while the mesh stays hidden.
			Destroy (gameObject, 2f);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().SetTrigger ("Hit");
			SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWBALLHIT);
		} else if (other.gameObject.name.Contains ("Boy") && !gameObject.name.Contains ("Boy")) {
			SnowBallFight snow = other.GetComponent<SnowBallFight> ();
			if (snow)
				snow.SnowballHit ();

			GetComponent<MeshRenderer> ().enabled = false;
			particle.SetActive (true);
			Destroy (gameObject, 2f);
			SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWBALLHIT);
		} else if (other.gameObject.name.Contains ("Noman")) {
			Destroy (gameObject);
		}
	}
	/// <summary>
	/// If a player's ball is destroyed when none are left and enemies remain, the fight is marked
	/// as lost.
	/// </summary>
	void OnDestroy(){
		if(name.Contains ("Player") && FindObjectOfType<PlayerSnowBall>()){
			if (FindObjectOfType<PlayerSnowBall> ().snowballLeft <= 0 && FindObjectOfType<PlayerSnowBall> ().enemy > 0)
				FindObjectOfType<PlayerSnowBall> ().LastBallMissed = true;
		}
	}
}
