/*
 * Moves the right hand toward Hand_Target with inverse kinematics, fading the weight in over time
 * and bending the elbow toward Hand_Hint.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]
public class Dem : MonoBehaviour {
	
	protected Animator animator;
	public Transform Hand_Hint;
	public Transform Hand_Target;
	public float weight;
	public float hint;

	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
	}

	
	void OnAnimatorIK()
	{
		Debug.LogError("OnIKKK");
		// The weight grows by 0.3 per second, so starting from 0 it reaches 1 after about 3.3
		// seconds.
		weight+=Time.deltaTime*0.3f;
		
		animator.SetIKPositionWeight (AvatarIKGoal.RightHand, weight);
		animator.SetIKRotationWeight (AvatarIKGoal.RightHand, weight);
		animator.SetIKHintPositionWeight (AvatarIKHint.RightElbow,hint);
		
		animator.SetIKPosition (AvatarIKGoal.RightHand, Hand_Target.position);
		animator.SetIKRotation (AvatarIKGoal.RightHand, Hand_Target.rotation);
		animator.SetIKHintPosition (AvatarIKHint.RightElbow, Hand_Hint.position);
		
	}



}
