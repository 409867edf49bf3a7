/*
 * Fires the "pickBottle" trigger on its own Animator when GetSocks runs.
 */
using UnityEngine;

public class SocksTask : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	}

	void GetSocks ()
	{
		gameObject.GetComponent<Animator> ().SetTrigger ("pickBottle");
	}

	void PickInHand ()
	{
	}
}
