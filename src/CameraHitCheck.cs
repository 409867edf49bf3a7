/*
 * Keeps this trigger object at the main camera's SmoothFollow yaw, and while it overlaps anything
 * tagged House it sets the camera's LerpDistance to 0.3, restoring 1.6 when it leaves.
 */
using UnityEngine;

public class CameraHitCheck : MonoBehaviour
{
    public GameObject MainCam;


    private void Start()
    {
        MainCam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void Update()
    {
        // Roll is twice the frame time, a small angle that changes with frame rate rather than
        // accumulating.
        transform.localEulerAngles = new Vector3(0, MainCam.GetComponent<SmoothFollow>().RotationY, Time.deltaTime * 2f);
    }
    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("House"))
        {
            MainCam.GetComponent<SmoothFollow>().LerpDistance = 0.3f;
            
        }
    }

    /// <summary>
    /// Setting the value again on every overlapping step keeps 0.3 in force for as long as the
    /// object is inside.
    /// </summary>
    private void OnTriggerStay(Collider c)
    {
        if (c.CompareTag("House"))
        {
            MainCam.GetComponent<SmoothFollow>().LerpDistance = 0.3f;
        
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("House"))
        {
            MainCam.GetComponent<SmoothFollow>().LerpDistance = 1.6f;
           
        }
    }
}
