/*
 * Serves the cooked dish, judges it by the food task's cooking status and reports the task won or
 * lost; the verdict shows for 2 s, then a closing line for 1 s more.
 */
using UnityEngine;

public class ServeDesert : MonoBehaviour
{
	public GameObject food1;
	public GameObject food2;
	public GameObject food3;

	void Start ()
	{
		// The check lets a scene without this named ball still start.
		GameObject footBall = GameObject.Find ("FootBall001");
		if (footBall) {
			footBall.SetActive (false);
		}
	}

	public void DesertServed ()
	{
		// Zeroing motion stops the walk blend before the player is held busy until an end method
		// frees them.
		GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetFloat ("motion", 0.0f);
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;
		food1.SetActive (true);
		food2.SetActive (true);
		food3.SetActive (true);
		// A cookedStatus of 0 is the right doneness; -1 reads as undercooked and any other nonzero
		// value as overcooked.
		if (FindObjectOfType<MakeFoodTask> ().cookedStatus != 0) {
			// Task Lost

			if (FindObjectOfType<MakeFoodTask> ().cookedStatus == -1) {
				SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "It's undercooked!..  We won't eat it..  >:( ");
			} else {
				SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "It's overcooked!..  We won't eat it..  >:( ");
			}
			Invoke ("EndTaskLost", 2F);
		} else {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Yumm...  :D ");
			Invoke ("EndTaskWon", 2F);
		}
	}

	void EndTaskWon ()
	{
		Invoke ("DeleteDialog", 1F);
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Yumm...  :D ");
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		FindObjectOfType<QuestSystem> ().TaskComplete (true);
	}

	void EndTaskLost ()
	{
		Invoke ("DeleteDialog", 1F);
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Ewww!!..  We won't eat it..  >:( ");
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		FindObjectOfType<QuestSystem> ().TaskComplete (false);
	}

	void DeleteDialog ()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, string.Empty);
	}
}
