/*
 * Starts the washing machine once clothes are in, with hasCloths set from outside, and completes
 * the task 3 s later; without clothes it shows a hint for 3 s.
 */
using UnityEngine;

public class WashTask : MonoBehaviour
{
	public bool hasCloths, Washing;
	bool show;

	public void Wash ()
	{
		if (!hasCloths && !show) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "place Cloths in side Machine");
			show = true;
			Invoke ("HideShow", 3F);
		}
		if (!Washing && hasCloths) {
			if (UserPrefs.isSound) {
				GetComponent<AudioSource> ().Play ();
			}
			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("cooking");
			// Washing keeps repeat calls from restarting the wash.
			Washing = true;
			Invoke ("EndTask", 3F);
		}
	}

	void HideShow ()
	{
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "place meat on bbq grill");
	}

	void EndTask ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
