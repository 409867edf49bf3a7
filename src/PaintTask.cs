using UnityEngine;

/// <summary>
/// Where the paint is kept. Using it once makes the paint bucket pickable; the bucket's drop then
/// readies the brush (PaintBrushBehavior) and the brush readies the wall (WallBehavior).
/// </summary>
public class PaintTask : MonoBehaviour
{
    public GameObject bucket;

    public void StartBehavior()
    {
        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        bucket.tag = "PickupItem";
        bucket.GetComponent<BoxCollider>().enabled = true;
    }
}
