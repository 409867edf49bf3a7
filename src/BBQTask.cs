/*
 * Runs the barbecue cooking step. `BBQ` starts cooking only if `HaveMeat` is set and cooking has
 * not yet happened. It then locks the player, snaps them onto `finalposition`, plays the cooking
 * animation and finishes the task three seconds later. Otherwise it shows a hint to place the
 * meat. `show` stops that hint from repeating until it is hidden.
 */
using UnityEngine;

public class BBQTask : MonoBehaviour
{
    public bool HaveMeat;

    /// <summary>
    /// Once true, this is never reset, so cooking happens at most once per instance.
    /// </summary>
    public bool dobbq;

    public Transform finalposition;

    public GameObject smoke;

    public Collider tc;

    private bool show;

    public void BBQ()
    {
        if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            smoke.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;          //make player busy
            // Snapping to a fixed pose makes the cooking animation line up with the grill.
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;   //player has to set position for common animations
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");

            dobbq = true;
            Invoke("EndTask", 3f);
        }
        else
        {
            // Repeated presses during the three-second hint window do nothing.
            if (!show)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill");
                show = true;
                Invoke("HideShow", 3f);
            }
        }
    }

    public void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }

    private void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill");
    }

    /// <summary>
    /// Runs three seconds after cooking starts. It advances the objective, completes the quest and
    /// unlocks player movement.
    /// </summary>
    private void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
