// Stand-in for the touch-control (Easy Touch Controls), standard-assets and ad (Tapdaq) plug-ins,
// written from the game's calls: the members the scripts use, and setters through which a host or a
// test plays the touch or key.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static Dictionary<string, float> axes = new Dictionary<string, float>();
    static Dictionary<string, bool> buttons = new Dictionary<string, bool>();

    public static float GetAxis(string name)
    {
        float value;
        axes.TryGetValue(name, out value);
        return value;
    }

    public static bool GetButton(string name)
    {
        bool value;
        buttons.TryGetValue(name, out value);
        return value;
    }

    public static void SetAxis(string name, float value) { axes[name] = value; }

    public static void SetButton(string name, bool value) { buttons[name] = value; }
}

/// <summary>A touch button; UpAction releases it.</summary>
public class ETCButton : MonoBehaviour
{
    public string axisName = "Up";

    public void UpAction() { ETCInput.SetButton(axisName, false); }
}

/// <summary>A touch joystick; OnJoyStickUp lets it go back to the centre.</summary>
public class ETCJoystick : MonoBehaviour
{
    public string axisX = "Horizontal";
    public string axisY = "Vertical";

    public void OnJoyStickUp()
    {
        ETCInput.SetAxis(axisX, 0);
        ETCInput.SetAxis(axisY, 0);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static void SetAxisZero(string name) { axes[name] = 0; }
    }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>Keeps its object turned toward the target, each late frame.</summary>
    public class LookatTarget : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target)
                transform.LookAt(target);
        }
    }
}

namespace Tapdaq
{
    public class TDVideoReward { }
}

// Only imported by the scripts; a namespace exists for `using` once it holds a type.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace EZCameraShake { internal static class NamespaceMarker { } }
namespace DarkArtsStudios.ScreenshotCreator.Runtime { internal static class NamespaceMarker { } }
namespace UnityStandardAssets.Characters.ThirdPerson { internal static class NamespaceMarker { } }
