using UnityEngine;

/// <summary>
/// The moving part of a door. DoorOpener drives it and keeps the shared open state here, so two
/// openers of one door do not both open it.
/// </summary>
public class DoorMesh : MonoBehaviour
{
    public string Name;
    public Collider doorCollider;
    public bool isDoorOpen;
    public DoorOpener opener;
}
