/*
 * Reacts once to the player walking into this object's trigger. It shows an angry line for two
 * seconds and marks the piano as allowed through `askedGrandpa`. The first visit also advances the
 * objective.
 */
using UnityEngine;

public class AngryYoungMan : MonoBehaviour
{
    bool show;
    bool objective;
    public PlaySequence piano;



    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !show)
        {
            show = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I'm very angry...!!!  >:( ");
            // The `show` flag blocks a new dialog until `deleteDialog` clears it after this delay,
            // so leaving and coming back inside two seconds does nothing.
            Invoke("deleteDialog", 2f);
            piano.askedGrandpa = true;
            // `objective` is never cleared, so the objective advances only on the first visit.
            if (!objective)
            {
                objective = true;
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

            }

        }
    }
    public void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "I'm very angry...!!!  >:( ");
        show = false;
    }
}
