using UnityEngine;

/// <summary>
/// The car screen. driveDirection is the factor CarController multiplies its motor torque by:
/// 1 forward, -1 reverse. menuManager keeps the hidden menu bar, which FindObjectOfType no longer
/// finds once it is inactive.
/// </summary>
public class CarDriveUI : MonoBehaviour
{
    public static int driveDirection = 1;
    public static MenuManager menuManager;

    // Called by the drive and reverse buttons with 1 or -1.
    public void ToggleDrive(int direction)
    {
        driveDirection = direction;
    }
}
