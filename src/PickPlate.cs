using UnityEngine;

/// <summary>
/// On the plate. HandPosition leaves "Plate" out of its own objective step, so taking it into the
/// left hand advances the objective here.
/// </summary>
public class PickPlate : MonoBehaviour
{
    public void PlatePicked()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
