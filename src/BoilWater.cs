/*
 * Runs the boil-water step. Once water has been added, turning on the stove starts a visible
 * count, smoke and a grill sound. When the count ends it shows the water jug and a glow and stops
 * the sound. Dropping the water on the window then freezes the player, disables the window and the
 * pickup button, shows the level door and raises the static OnDropped event. Objectives advance
 * twice: when the stove starts and when the count ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoilWater : MonoBehaviour {

    public GameObject FireSmoke;
    public Transform JugHandPos;
    public GameObject WaterJug;
    /// <summary>
    /// This is public and never set here. OnStoveTurnedOn only proceeds when it is true, and
    /// otherwise just shows a hint.
    /// </summary>
    public bool addedWater=false;
    public GameObject window;

    public delegate void WaterDroppedOnWindow();
    public static event WaterDroppedOnWindow OnDropped;

    /// <summary>
    /// Tick count for setTimer. It starts at 0 and stops the count at 30.
    /// </summary>
    int time;
    Text timer;

    private void Start()
    {
        if(GameObject.Find("sick_hotChoclate") || GameObject.Find("sick_boilwater"))
        {
            GetComponent<CharacterIK>().isActiveIK = false;
        }
    }

    public void WaterDroppedOnScreen()
    {
        FindObjectOfType<CharacterIK>().isActiveIK = false;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        window.tag = "Untagged";
        window.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        FindObjectOfType<Level7Manager>().Door.SetActive(true);

        // The event is null when nothing has subscribed, so this check avoids a
        // NullReferenceException.
        if (OnDropped != null)
        {
            OnDropped();
        }
    }

    public void OnStoveTurnedOn()
    {
        if (addedWater)
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GetComponent<BoxCollider>().enabled = false;
            gameObject.tag = "Untagged";
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(true);
            timer = SingletonForScripts<References>.Instance.DigitalTimer;
            timer.text = "00:00";
            // The first tick comes half a second later, and setTimer then reschedules itself.
            Invoke("setTimer", 0.5f);
            FireSmoke.SetActive(true);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GRILL);
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Add water in pan. ");
            // Hides the same hint through deleteDialog after 2 seconds.
            Invoke("deleteDialog", 2f);
        }
    }


    void setTimer()
    {

        // One is added every 0.5 s, so 30 ticks take about 15 seconds. The text is not
        // zero-padded, so tick 5 shows "00:5".
        time++;
        timer.text = "00:" + time;
        if (time < 30)
        {
            Invoke("setTimer", 0.5f);
        }
        else
        {
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            WaterJug.SetActive(true);
            FireSmoke.SetActive(false);
            FindObjectOfType<Level7Manager>().throwWaterGlow.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        }
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Add water in pan. ");
    }
}
