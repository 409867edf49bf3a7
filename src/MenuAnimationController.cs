using UnityEngine;

/// <summary>
/// The public methods do nothing. They exist so animation events with these names have a receiver.
/// </summary>
public class MenuAnimationController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void hitsound()
    {
    }
    public void AttackHitEvent()
    {

    }
    public void AttackStartEvent()
    {

    }
    public void HideWeapon()
    {
    }
}
