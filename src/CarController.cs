/*
 * Drives a car with wheel colliders from cross-platform input axes. Awake sets the rigidbody's
 * center of mass and allows driving after two seconds. Each FixedUpdate then turns the vertical
 * axis into motor torque or braking and the horizontal axis into steering, per axle. Torque rises
 * in steps with left-wheel RPM, brake torque grows with the square of wheel speed, and visual
 * wheels follow the colliders' world pose. Trigger contacts record a cone hit and, at the stop
 * object, freeze the car and report pass or fail to Level18Manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Controller = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class CarController : MonoBehaviour
{
    public List<AxleInfo> axleInfos; // the information about each individual axle
    public float maxMotorTorque; // maximum torque the motor can apply to wheel
    public float maxSteeringAngle; // maximum steer angle the wheel can have

    public float gear2nd, gear3rd, gear4th;

    public Transform COM;
    /// <summary>
    /// Current torque. It starts at maxMotorTorque and is raised by the gear bonus chosen from RPM,
    /// and it is not lowered again when RPM falls.
    /// </summary>
    float motorTorque;
    /// <summary>
    /// Set by any cone hit and read when the stop trigger is reached.
    /// </summary>
    bool isDrvingTestFail;
    public float brakeForce = 1000f;
    /// <summary>
    /// Makes the first driving FixedUpdate start the engine sound and turn off kinematic mode only
    /// once.
    /// </summary>
    bool once;
    Rigidbody RB;
    bool enableCarDrive;

    void Awake()
    {
        RB = GetComponent<Rigidbody>();
        motorTorque = maxMotorTorque;
        GetComponent<Rigidbody>().centerOfMass = COM.localPosition;
        Invoke("EnableDrive", 2);
    }

    void EnableDrive()
    {
        enableCarDrive = true;
    }

    private void OnEnable()
    {
        // Zeroing both axes keeps input left over from before enabling from driving the car.
        Controller.SetAxisZero("Vertical");
        Controller.SetAxisZero("Horizontal");
    }

    // finds the corresponding visual wheel
    // correctly applies the transform
    public void ApplyLocalPositionToVisuals(WheelCollider collider)
    {
        // A collider without a child has no visual wheel to move.
        if (collider.transform.childCount == 0)
        {
            return;
        }

        Transform visualWheel = collider.transform.GetChild(0);

        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);

        visualWheel.transform.position = position;
        visualWheel.transform.rotation = rotation;
    }

    public void FixedUpdate()
    {
        if (!enableCarDrive)
            return;
        float motor = 0;
        bool isBraking = false;
        // Zero counts as forward, so the first FixedUpdate after EnableDrive starts the engine
        // even with no input. Between -0.5 and 0 there is neither torque nor brake, so the car
        // coasts.
        if (Controller.GetAxis("Vertical") >= 0)
        {
            if (!once)
            {
                once = true;
                RB.isKinematic = false;
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARENGINE);
            }
            // Uses motorTorque as left by earlier frames, because the gear update below runs after
            // this line.
            motor = motorTorque * Controller.GetAxis("Vertical") * CarDriveUI.driveDirection;
        }
        else
        {
            isBraking = Controller.GetAxis("Vertical") < -0.5f;
        }
        float steering = maxSteeringAngle * Controller.GetAxis("Horizontal");

        foreach (AxleInfo axleInfo in axleInfos)
        {
            if (axleInfo.steering)
            {
                axleInfo.leftWheel.collider.steerAngle = steering;
                axleInfo.rightWheel.collider.steerAngle = steering;

                axleInfo.leftWheel.mesh.localEulerAngles = new Vector3(axleInfo.leftWheel.mesh.localEulerAngles.x, axleInfo.leftWheel.collider.steerAngle - axleInfo.leftWheel.mesh.localEulerAngles.z, axleInfo.leftWheel.mesh.localEulerAngles.z);
                axleInfo.rightWheel.mesh.localEulerAngles = new Vector3(axleInfo.rightWheel.mesh.localEulerAngles.x, axleInfo.rightWheel.collider.steerAngle - axleInfo.rightWheel.mesh.localEulerAngles.z, axleInfo.rightWheel.mesh.localEulerAngles.z);
            }
            if (axleInfo.motor)
            {
                axleInfo.leftWheel.collider.motorTorque = motor;
                axleInfo.rightWheel.collider.motorTorque = motor;
            }

            // Only the left wheel's RPM picks the gear, and with several axles the last one
            // processed sets motorTorque. Example: 250 RPM gives maxMotorTorque + gear3rd.
            float RPM = axleInfo.leftWheel.collider.rpm;

            if (RPM > 300)
            {
                motorTorque = maxMotorTorque + gear4th;
            }
            else if (RPM > 200)
            {
                motorTorque = maxMotorTorque + gear3rd;
            }
            else if (RPM > 100)
            {
                motorTorque = maxMotorTorque + gear2nd;
            }

            // RPM is converted to revolutions per second and floored at 2. Example: with
            // brakeForce 1000, 600 RPM gives 10, so the brake is 1000 × 2 × 10 × 10 = 200000. At
            // 30 RPM the floor gives 1000 × 2 × 4 = 8000.
            RPM = RPM / 60f;
            if (RPM < 2) RPM = 2;
            axleInfo.leftWheel.collider.brakeTorque = brakeForce * 2 * (isBraking ? 1 : 0) * (RPM) * (RPM);
            axleInfo.rightWheel.collider.brakeTorque = brakeForce * 2 * (isBraking ? 1 : 0) * (RPM) * (RPM);

            ApplyLocalPositionToVisuals(axleInfo.leftWheel.collider);
            ApplyLocalPositionToVisuals(axleInfo.rightWheel.collider);

            // Turns the mesh by revolutions per second × 360 × frame time. At 120 RPM and 0.02 s
            // that is 14.4 degrees.
            axleInfo.leftWheel.mesh.Rotate((axleInfo.leftWheel.collider.rpm / 60) * 360 * Time.deltaTime, 0, 0);
            axleInfo.rightWheel.mesh.Rotate((axleInfo.rightWheel.collider.rpm / 60) * 360 * Time.deltaTime, 0, 0);

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains("RoadM_Stop"))
        {
            // Freezes the car and disables the trigger so the result is reported only once.
            transform.GetComponent<Rigidbody>().isKinematic = true;
            other.enabled = false;
            if (isDrvingTestFail)
            {
                FindObjectOfType<Level18Manager>().TaskFail();
            }
            else
            {
                FindObjectOfType<Level18Manager>().TaskComplete();
            }
        }
        else if (other.gameObject.name.Contains("RoadCone"))
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARHIT);
            isDrvingTestFail = true;
        }
        else if (other.gameObject.name.Contains(string.Empty))
        {
        }
    }

    private void OnDestroy()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
    }
}
