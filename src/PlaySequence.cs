using UnityEngine;

/// <summary>
/// The level 1 piano. InteractionManager offers it for use only once AngryYoungMan has set
/// askedGrandpa.
/// </summary>
public class PlaySequence : MonoBehaviour
{
    public bool askedGrandpa;
}
