/*
 * Retargets the arrow to Next when an object whose name contains Dodge_car enters this trigger.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class ArrowTargets : MonoBehaviour {
    public Transform Next;
    public ArrowDirection arrowDir;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains("Dodge_car"))
        {
            // The arrow turns toward Next on its next Update.
            arrowDir.Target = Next;
        }
    }
}
