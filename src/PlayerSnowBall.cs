/*
 * Drives the player's side of the snowball fight once StartPlayerFight has set up the UI, 10
 * health and 15 snowballs, and marked the player busy. Each frame it reads the p key for ducking,
 * o for throwing and the horizontal axis for turning, keeping the player within 40 degrees of this
 * object's rotation. A throw starts the animation and parents a new ball to the right hand;
 * PlayerThrowSnowBall, called separately, launches it. Enemy hits lower health and EnemyKilled
 * counts enemies down. Whichever ending comes first reports the quest result, only once, guarded
 * by isEnd.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerSnowBall : MonoBehaviour
{

	private Animator player;
	public int health;
	public BoxCollider playercollider;
	Image bar;
	Text snowballsCount;
	public int snowballLeft;
	public int enemy = 3;
	private bool isDuck;
	private bool isThrowing;
	private Vector3 speed = new Vector3(0f, 5f, -10f);
	public GameObject snowball;
	public bool LastBallMissed;
	private GameObject snow;
	private Quaternion old;
	private bool isEnd;

	public void StartPlayerFight ()
	{

		old = GameObject.FindGameObjectWithTag ("Player").transform.rotation;
		SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.insects, true);

		bar = GameObject.Find ("FillBarFlies").GetComponent<Image> ();
		SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.snowballs, true);


		snowballsCount = GameObject.FindGameObjectWithTag ("SnowballCount").GetComponent<Text> ();
		health = 10;
		snowballLeft = 15;
		snowballsCount.text = snowballLeft.ToString ();
		bar.fillAmount = 1;
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ();
		isDuck = false;
		FindObjectOfType<PlayerController>().isBusy = true;
	}

	void Update ()
	{
		
		if (Input.GetKeyDown ("p")) {
			DuckPressedDown ();
		}
		if (Input.GetKeyUp ("p")) {
			DuckPressedUp ();
		}
		
		if (Input.GetKeyDown ("o")) {
			ThrowBallPressed ();
		}
		
		// When the last ball is used with enemies left, snowballLeft drops to -1. It goes no
		// lower, because the test fails from then on.
		if (snowballLeft == 0 && enemy > 0) {
			snowballLeft--;
		}
		// SnowballScript's OnDestroy raises this flag when the last ball is gone. Clearing it
		// first means the loss is scheduled only once.
		if (LastBallMissed) {
		
			LastBallMissed = false;
			Invoke ("EndTaskLost", 2);
		}

		// Full axis input turns 1.5 degrees per frame. Rounding to whole degrees swallows small
		// inputs: an axis value of 0.2 adds 0.3, which rounds away.
		float angle = GameObject.FindGameObjectWithTag ("Player").transform.localEulerAngles.y + Input.GetAxis ("Horizontal") * 1.5f;
		angle = Mathf.Round(angle);
		GameObject.FindGameObjectWithTag ("Player").transform.localEulerAngles = new Vector3 (0, angle, 0);

		// A facing more than 40 degrees from this object's rotation is undone to the previous
		// frame's rotation. old then stores whichever rotation was kept.
		if (Quaternion.Angle (GameObject.FindGameObjectWithTag ("Player").transform.rotation, transform.rotation) > 40f)
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = old;
		old=GameObject.FindGameObjectWithTag ("Player").transform.rotation;
	}
	
	public void DuckPressedDown ()
	{
		if(SingletonForScripts<TutorialManager>.Instance.DuckTutorial.activeInHierarchy)
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.duckTutorial,false);

		player.SetBool ("duck", true);
		// Ducking lowers the centre of both this object's box collider and playercollider from y
		// 0.8 to -0.2; DuckPressedUp puts them back at 0.8.
		GetComponent<BoxCollider> ().center = new Vector3 (0, -0.2f, 0);
		playercollider.center = new Vector3(0,-0.2f,0);
		isDuck = true;
	}

	public void DuckPressedUp ()
	{
		player.SetBool ("duck", false);
		isDuck = false;
		GetComponent<BoxCollider> ().center = new Vector3 (0, 0.8f, 0);
		playercollider.center = new Vector3(0, 0.8f, 0);
	}
	public void ThrowBallPressed ()
	{
		if(SingletonForScripts<TutorialManager>.Instance.ThrowBallTutorial.activeInHierarchy)
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.throwBallTutorial,false);

		
		// isThrowing blocks a second throw until PlayerThrowSnowBall releases the ball already in
		// hand.
		if (!isThrowing && snowballLeft > 0) {
			player.SetTrigger ("ThrowSnowBall");
			isThrowing = true;
			snowballLeft--;
			snowballsCount.text = snowballLeft.ToString ();
			snow = Instantiate (snowball) as GameObject;
			snow.name = "ClonePlayer";
			snow.transform.parent = GameObject.FindGameObjectWithTag ("Player").GetComponent<HandPosition> ().RightHand;
			snow.transform.localPosition = new Vector3 (0, 0, 0);
		}
	}
	
	void EndTaskWon ()
	{
		// isEnd keeps a second result, such as a loss scheduled after a win, from reaching the
		// quest system.
		if (!isEnd) {
			isEnd = true;
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
			FindObjectOfType<QuestSystem> ().TaskComplete (true);
		}
	}

	public void EndTaskLost ()
	{
		if (!isEnd) {
			isEnd = true;
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
			FindObjectOfType<QuestSystem> ().TaskComplete (false);
		}
	}

	public void PlayerThrowSnowBall ()
	{
		// Uses the ball created by ThrowBallPressed; unparenting it also lets SnowballScript start
		// reacting to contacts.
		snow.transform.parent = null;

		// Keeps the starting speed size of about 11.2 but points it along the player's facing,
		// then adds 2 upward; speed itself stays as it was, so every throw is as strong.
		Vector3 throwSpeed = speed.magnitude * GameObject.FindGameObjectWithTag ("Player").transform.forward;
		throwSpeed.y += 2f;
		snow.GetComponent<Rigidbody> ().useGravity = true;
		snow.GetComponent<Rigidbody> ().AddForce (throwSpeed, ForceMode.Impulse);
		isThrowing = false;
	}

	public void SnowballHit ()
	{
		// Hits taken while ducking cost nothing. Health stops at 0, and the loss is scheduled only
		// on the hit that reaches 0.
		if (!isDuck) {
			if (health > 0) {
				health--;
				// health * 2 / 20 equals health / 10, so 7 health shows a 0.7 fill.
				bar.fillAmount = health * 2F/ 20F;
                    if (health == 0)
						Invoke ("EndTaskLost", 2);
			}
		}
	}

	public void EnemyKilled ()
	{
		enemy--;
		// enemy defaults to 3, and the win is invoked 2 seconds after the count reaches 0.
		if (enemy == 0)
			Invoke ("EndTaskWon", 2);
	}
}
