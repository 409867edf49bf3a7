/*
 * Turns the TV off 1.2 s after the switch is used, lets the switch fall if it has a Rigidbody, and
 * starts the shopping task's second walk.
 */
using UnityEngine;

public class TvSwitch : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{

	}
	public void SwitchOff ()
	{
		Invoke ("TurnTvOff", 1.2F);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
	}

	public void TurnTvOff ()
	{
		if (gameObject.GetComponent<Rigidbody> ())
			gameObject.GetComponent<Rigidbody> ().useGravity = true;
		FindObjectOfType<TvTask> ().SwitchOnOrOff ();
		StartCoroutine(FindObjectOfType<ShoppingTask> ().StartSecondBehavior ());
	}
}
