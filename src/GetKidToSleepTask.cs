/*
 * Puts the baby to sleep when used. StartBehavior toggles the TV through TvTask, stops the looped
 * sound and disables this collider and the use button. It then moves the baby to a fixed local
 * spot, starts its sleeping animation and advances the objective.
 */
using UnityEngine;

public class GetKidToSleepTask : MonoBehaviour
{
    public GameObject baby;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartBehavior()
    {
        FindObjectOfType<TvTask>().SwitchOnOrOff();
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        baby.transform.localPosition = new Vector3(207.71f, 0.052f, 26.327f);
        baby.GetComponent<Animator>().SetBool("toSleeping", true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
