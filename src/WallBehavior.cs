/*
 * Paints a wall in two passes by raising its material alpha; each pass locks the player at a
 * standing mark, and the second pass completes the quest.
 */
using UnityEngine;

public class WallBehavior : MonoBehaviour
{

	private bool paintCheck;
	private int count;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		if (paintCheck) {
			Color color = gameObject.GetComponent<Renderer> ().material.color;
			// Alpha rises 0.04 per second; fading runs from 2 s to 6 s of a pass, about 0.16 per
			// pass, and alpha is not reset between passes, so two passes add about 0.32.
			color.a += 0.04f * Time.deltaTime;
			gameObject.GetComponent<Renderer> ().material.color = color;
		}
	}

	public void StartBehavior ()
	{
		gameObject.GetComponent<BoxCollider> ().enabled = true;
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, true);
	}

	public void StartPainting ()
	{
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
		GameObject.FindGameObjectWithTag ("Player").transform.localPosition = GameObject.Find ("PlayerStandingPosition").transform.localPosition;              
		GameObject.FindGameObjectWithTag ("Player").transform.localEulerAngles = GameObject.Find ("PlayerStandingPosition").transform.localEulerAngles;              
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;              
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().SetTrigger ("paint");
		Invoke ("ChangeAlpha", 2F);
		Invoke ("EndTask", 6F);
	}

	void ChangeAlpha ()
	{
		paintCheck = true;
	}

	void EndTask ()
	{
		count++;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		// count carries over between passes: the first EndTask advances the objective and reopens
		// the wall for a second use, and the second completes the quest.
		if (count == 2) {
			FindObjectOfType<HandPosition> ().lookRotate = false;
			FindObjectOfType<QuestSystem> ().TaskComplete ();
		} else {
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			gameObject.GetComponent<BoxCollider> ().enabled = true;
			SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, true);
			paintCheck = false;
		}
	}
}
