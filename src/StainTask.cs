/*
 * Runs the stain washing task: Wash moves the player and camera to a bottle view where
 * TouchListener picks a cleaning material, TouchListener calls ResetMom on a match, and
 * StartMachine ends the task once clothes and the right material are in.
 */
using UnityEngine;

public class StainTask : MonoBehaviour
{
	private bool hasCloths, Washing, show;
	public bool hasMaterial;
	public int stainType;
	public GameObject aa, bb, cc, bottleCam;
	public Transform finalposition;

	private Vector3 MomPos;
	private Quaternion MomRot;
	public TouchListener touch;

	void Start ()
	{
		show = false;
		hasCloths = false;
		hasMaterial = false;
		Washing = false;
		// The integer Random.Range excludes its top value, so stainType is 1, 2 or 3, which
		// TouchListener matches to the water, vinegar and detergent bottles.
		stainType = Random.Range (1, 4);
	}

	public void Wash ()
	{
		hasCloths = true;
		// The show flag keeps one hint on screen at a time; HideShow clears it when the hint is
		// hidden.
		if (!hasMaterial && !show) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "add appropriate Material inside Machine. ");
			show = true;
			Invoke ("HideShow", 2F);
		}
		aa.GetComponent<BoxCollider> ().enabled = true;
		bb.GetComponent<BoxCollider> ().enabled = true;
		cc.GetComponent<BoxCollider> ().enabled = true;
		// Saved here so ResetMom can put the player back, which means Wash must run before
		// ResetMom.
		MomPos = GameObject.FindGameObjectWithTag ("Player").transform.position;
		MomRot = GameObject.FindGameObjectWithTag ("Player").transform.rotation;
		GameObject.FindWithTag ("Player").transform.position = finalposition.position;
		GameObject.FindWithTag ("Player").transform.localEulerAngles = finalposition.localEulerAngles;
		// Clearing this lets TouchListener accept clicks on bottles.
		touch.bottleSelected = false;
		Camera.main.GetComponent<SmoothFollow> ().target = bottleCam.transform;
		Camera.main.GetComponent<SmoothFollow> ().height = 0.0f;
		Camera.main.GetComponent<SmoothFollow> ().distance = 0.0f;
	}

	public void StartMachine ()
	{
		// Washing stays true after the first start, so the machine runs and the task ends once.
		if (!Washing && hasCloths && hasMaterial) {
			if (UserPrefs.isSound) {
				GetComponent<AudioSource> ().Play ();
			}
			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("cooking");
			Washing = true;
			Invoke ("EndTask", 3F);
		} else if (!hasCloths) {
			if (!show) {
				SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "place Clothes inside Machine. ");
				show = true;
				Invoke ("HideShow", 3F);
			}

		} else if (!hasMaterial && !show) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "add appropriate Material inside Machine. ");
			show = true;
			Invoke ("HideShow", 3F);
		}
	}

	public void ResetMom ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		GameObject.FindWithTag ("Player").transform.position = MomPos;
		GameObject.FindWithTag ("Player").transform.rotation = MomRot;
		Camera.main.GetComponent<SmoothFollow> ().target = GameObject.FindWithTag ("Player").transform;
		// Restores the follow camera to height 2.8 and distance 1.2 after the zeroed bottle view.
		Camera.main.GetComponent<SmoothFollow> ().height = 2.8f;
		Camera.main.GetComponent<SmoothFollow> ().distance = 1.2f;
	}

	void HideShow ()
	{
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "place Clothes inside Machine. ");
	}

	void EndTask ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
