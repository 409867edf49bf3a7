/*
 * Seats the player in front of the TV for 6 s when it is on, then stands them up and completes the
 * task 2 s later; otherwise it shows a TV hint for 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchTask : MonoBehaviour
{
	private bool dialog, isWatching;

	public Transform finalposition;

	void Start ()
	{
		isWatching = false;
	}

	public void Sit ()
	{
		if (!isWatching && FindObjectOfType<TvTask> ().TvImage.activeInHierarchy) {
			// The CharacterController stays off from here until EndTask, while the player is
			// placed and seated.
			GameObject.FindWithTag ("Player").GetComponent<CharacterController> ().enabled = false;
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;
			GameObject.FindWithTag ("Player").transform.position = finalposition.position;
			GameObject.FindWithTag ("Player").transform.localEulerAngles = finalposition.localEulerAngles;
			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("sit");
			// isWatching is never cleared, so the player sits only once.
			isWatching = true;
			SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
			Invoke ("Stand", 6F);
		} else if (!dialog) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Switch on Tv");
			dialog = true;
			// The dialog flag keeps the hint from being reshown until resetDialog hides it.
			Invoke ("resetDialog", 3F);

		}
	}

	public void Stand ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("stand");
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, true);
		Invoke ("EndTask", 2F);
	}

	private void resetDialog ()
	{
		dialog = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "Switch on Tv");
	}

	public void EndTask ()
	{
		GameObject.FindWithTag ("Player").GetComponent<CharacterController> ().enabled = true;
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
