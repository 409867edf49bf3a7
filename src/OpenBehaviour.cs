using UnityEngine;

/// <summary>
/// A door that opens when told: once open is set (OpenDoor, or directly) it moves from its closed
/// local pose by slide and turns by swing degrees of yaw, over 1/speed seconds.
/// </summary>
public class OpenBehaviour : MonoBehaviour
{
    public bool open;
    public Vector3 slide;
    public float swing;
    public float speed = 1f;

    Vector3 closedPosition;
    Quaternion closedRotation;
    float progress;

    void Awake()
    {
        closedPosition = transform.localPosition;
        closedRotation = transform.localRotation;
    }

    public void OpenDoor()
    {
        // A fridge door hands its opening on to FridgeTask, which frees the meat inside.
        if (!open && GetComponent<FridgeTask>())
            GetComponent<FridgeTask>().Open();
        open = true;
    }

    void Update()
    {
        if (!open || progress >= 1)
            return;

        progress = Mathf.Clamp01(progress + speed * Time.deltaTime);
        transform.localPosition = closedPosition + slide * progress;
        transform.localRotation = closedRotation * Quaternion.Euler(0, swing * progress, 0);
    }
}
