using UnityEngine;

/// <summary>
/// One axle of CarController: its two wheels and whether it drives and steers.
/// </summary>
[System.Serializable]
public class AxleInfo
{
    public WheelInfo leftWheel;
    public WheelInfo rightWheel;
    public bool motor; // is this wheel attached to motor?
    public bool steering; // does this wheel apply steer angle?
}

/// <summary>
/// A wheel: its collider and the mesh that shows it.
/// </summary>
[System.Serializable]
public class WheelInfo
{
    public WheelCollider collider;
    public Transform mesh;
}
