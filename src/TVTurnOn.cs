/*
 * SwitchOff advances the objective, shows TVImage and disables this collider. After 1.2 seconds,
 * TurnTvOff shows a dialog and sends Dad, Boy and Girl walking. Update then waits until all three
 * report reached, advances the objective again and drops Gift_0 through Level9Manager.
 */
using UnityEngine;

public class TVTurnOn : MonoBehaviour
{
	public GameObject TVImage;
	public PresentsTaskNPC Dad, Boy, Girl;
	public GameObject gift;	
	void Update ()
	{
		if (Dad.reached && Boy.reached && Girl.reached) {
				SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
			FindObjectOfType<Level9Manager>().OnGiftDropped("Gift_0");
			// Disabling the component stops Update, so the objective and the gift drop happen only
			// once.
			this.enabled = false;
		}
	}

	public void SwitchOff ()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		Invoke ("TurnTvOff", 1.2f);
		TVImage.SetActive (true);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
	}

	public void TurnTvOff ()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Hey everyone, There's a very interesting TV show playing.");
		Invoke ("deleteDialog", 3);
		Dad.WalkToTVLoudge ();
		Boy.WalkToTVLoudge ();
		Girl.WalkToTVLoudge ();
	}

	void deleteDialog ()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "Hey everyone, There's a very interesting TV show playing.");
	}
}
