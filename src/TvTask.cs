/*
 * Toggles the TV image; sound plays on turning on only when sound is enabled, and always stops on
 * turning off.
 */
using UnityEngine;

public class TvTask : MonoBehaviour
{
	public GameObject TvImage;

	public void SwitchOnOrOff ()
	{
		TvImage.SetActive (!TvImage.activeInHierarchy);
		if (TvImage.activeInHierarchy) {
			if (UserPrefs.isSound) {
				GetComponent<AudioSource> ().Play ();
			}
		} else {
			GetComponent<AudioSource> ().Stop ();
		}
	}
}
