/*
 * Pins the right hand to Target at full inverse-kinematics weight on every IK pass. It also holds
 * a coroutine that moves the hand from its starting pose to a target over about one second.
 */
using UnityEngine;
using System.Collections;

public class DemoID : MonoBehaviour {

	public Transform Target;
	public Animator player_animator;

	void OnAnimatorIK()
	{
		player_animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
		player_animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);
		player_animator.SetIKPosition (AvatarIKGoal.RightHand, Target.position);
		player_animator.SetIKRotation (AvatarIKGoal.RightHand, Target.rotation);
	}

	private IEnumerator LerpIK(Transform Hand, Transform _target)
	{
		Vector3 startPosition = Hand.position;
		Vector3 endPosition = _target.position;
		Quaternion startRotation = Hand.rotation;
		Quaternion endRotation = _target.rotation;
		float time = 0;
		
		// Time adds the frame delta on each step, so after 0.5 s the hand is halfway; on the last
		// frame Lerp clamps its factor at 1.
		while(time < 1)
		{
			time += Time.deltaTime;
			
			player_animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
			player_animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);
			
			Vector3 position = Vector3.Lerp(startPosition, endPosition, time);
			Quaternion rotation = Quaternion.Lerp(startRotation, endRotation, time);
			
			player_animator.SetIKPosition (AvatarIKGoal.RightHand, position);
			player_animator.SetIKRotation (AvatarIKGoal.RightHand, rotation);
			
			yield return null;
		}
	}
}
