using UnityEngine;

/// <summary>
/// Hand IK on the player. While isActiveIK, OnAnimatorIK pulls each hand that has a target to it
/// through the Animator, with weight easing toward targetWieght; with FollowRotation the hands
/// take the targets' rotation too. LevelNo records the level the pose was set up for.
/// </summary>
public class CharacterIK : MonoBehaviour
{
    public bool isActiveIK;
    public Transform Hand_Target_R;
    public Transform Hand_Target_L;
    public int LevelNo;
    public float weight;
    public float targetWieght = 1f;
    public bool FollowRotation;
    public float easeSpeed = 2f;

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        if (!isActiveIK)
            return;

        weight = Mathf.Lerp(weight, targetWieght, easeSpeed * Time.deltaTime);
        Reach(AvatarIKGoal.RightHand, Hand_Target_R);
        Reach(AvatarIKGoal.LeftHand, Hand_Target_L);
    }

    void Reach(AvatarIKGoal goal, Transform target)
    {
        // A hand without a target is left to the animation.
        if (!target)
            return;

        animator.SetIKPositionWeight(goal, weight);
        animator.SetIKPosition(goal, target.position);
        if (FollowRotation)
        {
            animator.SetIKRotationWeight(goal, weight);
            animator.SetIKRotation(goal, target.rotation);
        }
    }
}
