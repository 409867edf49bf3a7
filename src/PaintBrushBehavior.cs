using UnityEngine;

/// <summary>
/// On the paint brush: once the paint bucket is dropped by the wall the brush becomes pickable,
/// and picking it up (HandPosition) readies the wall for painting.
/// </summary>
public class PaintBrushBehavior : MonoBehaviour
{
    public void StartBehavior()
    {
        gameObject.tag = "PickupItem";
        GetComponent<BoxCollider>().enabled = true;
    }
}
