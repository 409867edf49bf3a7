/*
 * Plays a bottle pour: IK steers the player's left hand to a pick point while the player is locked
 * and snapped to the bottle, and after 4.5 s the bottle is put back and whichever cooking task is
 * present is told.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseBottle : MonoBehaviour
{
	private Animator anim;
	public GameObject bottle;
	public Transform pickpoint;
	private CharacterIK characterIK;

	void Start ()
	{
		anim = GetComponent<Animator> ();
		characterIK = FindObjectOfType<CharacterIK> ();
		characterIK.LevelNo = 3;
		characterIK.FollowRotation = true;
	}

	public void PlayUseBottleAnimation ()
	{
		characterIK.Hand_Target_L = pickpoint;
		characterIK.isActiveIK = true;
		// At 1 s the sound plays and the Use bool is cleared, so the animation is triggered once.
		Invoke ("PlaySound", 1F);
		GetComponent<BoxCollider> ().enabled = false;
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
		anim.SetBool ("Use", true);
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;
		GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetFloat ("motion", 0.0f);
		if (bottle) {
			GameObject.FindWithTag ("Player").transform.position = bottle.transform.position;
			GameObject.FindWithTag ("Player").transform.localEulerAngles = bottle.transform.localEulerAngles;
		}
		Invoke ("Reset", 4.5F);
	}

	void PlaySound ()
	{
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.ADDSODASOUND);
		anim.SetBool ("Use", false);
	}

	public void Reset ()
	{
		transform.position = new Vector3 (200.16f, 1.278f, 19.444f);
		transform.localEulerAngles = new Vector3 (270, 0, 0);
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		characterIK.isActiveIK = false;
		// Only the first match in this order is notified: MakeFoodTask gets this object's name,
		// otherwise BoilWater marks water added, otherwise LevelTargets assigns a target.
		if (FindObjectOfType<MakeFoodTask> ()) {
			FindObjectOfType<MakeFoodTask> ().addItemsInPan (name);
		} 
		else if (FindObjectOfType<BoilWater> ()) {
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			FindObjectOfType<BoilWater> ().addedWater = true;
		}
		else if (FindObjectOfType<Level13Manager> ()) {
			FindObjectOfType<LevelTargets> ().AssignTarget ();
		}
	}
}
