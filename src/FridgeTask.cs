using UnityEngine;

public class FridgeTask : MonoBehaviour
{
    public bool isOPen;
    public Collider MeatColliderActive;

    public void Open()
    {
        // Each call toggles the door; the meat becomes pickable only 1 second after opening, and
        // closing disables it at once, with any enable still pending.
        isOPen = !isOPen;
        if (isOPen)
        {
            Invoke("Active", 1);
        }
        else
        {
            CancelInvoke("Active");
            MeatColliderActive.enabled = false;
        }
    }

    void Active()
    {
        MeatColliderActive.enabled = true;
    }
}
