using UnityEngine;

/// <summary>
/// Guidance arrow: each frame it turns, level, toward its target (handed over by LevelTargets and
/// the level managers).
/// </summary>
public class DirectionalArrowController : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
        {
            transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
        }
    }
}
