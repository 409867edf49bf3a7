using UnityEngine;

/// <summary>
/// Follow camera: each late frame it eases to a point behind and above the target and looks at it.
/// RotationY is the eased yaw of the target that the camera sits behind; LerpDistance scales the
/// distance (CameraHitCheck: 0.3 inside a house, 1.6 outside). Distance 0 and height 0 put the
/// camera at the target, with its view.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 1.2f;
    public float height = 0.6f;
    public float RotationY;
    public float LerpDistance = 1.6f;
    public float damping = 5f;

    void LateUpdate()
    {
        if (!target)
            return;

        RotationY = Mathf.LerpAngle(RotationY, target.eulerAngles.y, damping * Time.deltaTime);
        Vector3 wanted = target.position - Quaternion.Euler(0, RotationY, 0) * Vector3.forward * distance * LerpDistance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);

        // At the target itself there is no direction to look along, so the camera takes the
        // target's view.
        if (transform.position != target.position)
            transform.LookAt(target);
        else
            transform.rotation = target.rotation;
    }
}
