/*
 * Ends the current task through Level1Manager when selection is done, then destroys this object.
 */
using UnityEngine;

public class SelectedCloth : MonoBehaviour
{
	public GameObject DoneButton;
	public void DoneSelection ()
	{
		Level1Manager.Instance.OnEndTask ();
		Destroy (gameObject);
	}
}
