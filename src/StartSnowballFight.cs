/*
 * A trigger zone that starts the snowball fight when the Player-tagged object enters. It swaps the
 * movement controls for duck and throw buttons and advances the objective. It pins the player to
 * this object's position and rotation and starts PlayerSnowBall and the three boys. It then
 * disables itself and shows the duck and throw tutorials.
 */
using UnityEngine;

public class StartSnowballFight : MonoBehaviour
{
	public SnowBallFight boy1;
	public SnowBallFight boy2;
	public SnowBallFight boy3;
    public PlayerSnowBall player;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			SingletonForScripts<References>.Instance.walkButton.GetComponent<ETCButton> ().UpAction ();
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk,false);
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run,false);
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.JoyStyick,false);
			SingletonForScripts<References>.Instance.JoyStick.GetComponent<ETCJoystick>().OnJoyStickUp();
		  SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.duck,true);
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.throwBall,true);
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
			FindObjectOfType<LevelTargets> ().DisableTarget ();

			// Unity still sends trigger events to disabled behaviours, so turning off this
			// collider is what stops the fight from starting twice.
			GetComponent<BoxCollider> ().enabled = false;
			BoxCollider[] comps=GameObject.FindWithTag ("Player").GetComponents<BoxCollider>();
			foreach(BoxCollider comp in comps)
				comp.enabled = false;

			Debug.Log(GameObject.FindWithTag ("Player").GetComponent<InteractionManager> ());
			GameObject.FindWithTag ("Player").GetComponent<InteractionManager> ().SnowballPointer.SetActive (true);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;
			GameObject.FindWithTag ("Player").transform.position = transform.position;
			GameObject.FindWithTag ("Player").transform.localEulerAngles = transform.localEulerAngles;
			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetFloat ("motion", 0);

			// Enabling player lets its Update read input. StartPlayerFight is called on the
			// PlayerSnowBall of the object named SnowPlayer, found by name rather than through the
			// player field.
			player.enabled=true;
			GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().StartPlayerFight ();
			boy1.StartFight ();
			boy2.StartFight ();
			boy3.StartFight ();
    		this.enabled = false;
			SingletonForScripts <TutorialManager>.Instance.ShowOrHide(_tutorial.duckTutorial,true);
			SingletonForScripts <TutorialManager>.Instance.ShowOrHide(_tutorial.throwBallTutorial,true);
		}
	}
}
