/*
 * A rotatable tile for the pipe puzzle. It remembers its scene rotation as the solved angle,
 * starts at a random multiple of 90 degrees, and turns 90 degrees per button click. After each
 * turn it recomputes isConnected, which the completion script reads every frame. Pipes not on the
 * path count as connected in any orientation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PipeObject : MonoBehaviour
{
		public enum PipeType
		{
				straight,
				curve
		}
	
		public PipeType type;
		private Button button;

	private Vector3 targetRotation;
		public bool isPartOfPath;
		public bool isConnected;

		void Start ()
		{
			// This is read before the randomising line below, so the solved rotation is whatever
			// was set in the scene.
			targetRotation = transform.localEulerAngles;
		transform.localEulerAngles = UnityEngine.Random.Range(0,4) * 90 * Vector3.forward ;

				button = GetComponent<Button> ();
		
				if (button) {
						button.onClick.AddListener (() => OnButtonClick ());
				}
				CheckPipeConnected ();
		}

		public void OnButtonClick ()
		{
			SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PIPEBUTTONCLICK);

#region Instant Rotation
				StopAllCoroutines ();
				// The turn is applied at once rather than through RotateButton; StopAllCoroutines
				// ends any rotation coroutine still running.
				transform.localEulerAngles += Vector3.forward * 90;
				CheckPipeConnected ();
#endregion
		}

		IEnumerator RotateButton ()
		{
				// Rounds the current angle up to a multiple of 90, then lerps 90 beyond it.
				// Elapsed time is used directly as the lerp factor, so the turn takes about one
				// second.
				int startangle = Mathf.CeilToInt (transform.localEulerAngles.z / 90) * 90;
				int targetAngle = startangle + 90;
		
				Quaternion startRotation = Quaternion.Euler (Vector3.forward * startangle);
				Quaternion targetRotation = Quaternion.Euler (Vector3.forward * targetAngle);
		
				float time = 0;
		
				while (time < 1f) {
						time += Time.deltaTime;
						transform.rotation = Quaternion.Lerp (startRotation, targetRotation, time);
						yield return null;
				}
		}
	
		void CheckPipeConnected ()
		{
			isConnected=true;
			if (isPartOfPath) {
				if (type == PipeType.straight) {
				// A straight pipe looks the same after a half turn, so absolute cosines are
				// compared. Solved 0 and current 180 both give 1 and match; current 90 gives 0 and
				// does not.
				isConnected = Mathf.Abs(Mathf.Abs(Mathf.Cos(targetRotation.z*Mathf.Deg2Rad))-Mathf.Abs(Mathf.Cos(transform.localEulerAngles.z*Mathf.Deg2Rad)))<0.1f;
				} else {
					// A curve must match its solved angles closely: the squared difference must be
					// under 225, which means within 15 degrees when only z differs.
					isConnected= (targetRotation-transform.localEulerAngles).sqrMagnitude<225f;
				}
			}
		}
}
