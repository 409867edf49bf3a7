using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Moves and turns this transform onto the other one, in world space.
    /// </summary>
    public static void CopyTransform(this Transform transform, Transform other)
    {
        transform.position = other.position;
        transform.rotation = other.rotation;
    }

    /// <summary>
    /// Puts this transform at its parent's origin with no local rotation.
    /// </summary>
    public static void ResetLocalTransform(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
