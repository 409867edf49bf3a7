/*
 * Holds the scene's tutorial hint objects and the dialog box as a SingletonForScripts that other
 * scripts reach through Instance. ShowOrHide maps a _tutorial value to one hint object, DialogBox
 * switches the box on or off while setting its text, and HideDialogueBox hides it after a delay.
 * Every referenced object must be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : SingletonForScripts<TutorialManager>
{
    public GameObject Level1Tutorial;
    public GameObject Level2Tutorial;
    public GameObject Joystick;
    public GameObject UseButton;
    public GameObject PickUp;
    public GameObject Open;
    public GameObject Swipe;
    public GameObject Insects;
    public GameObject Snowballs;
    public GameObject Timer;
    public GameObject FoodTimerTutorial;
    public GameObject SnowmanOk;
    public GameObject SnowmanScale;
    public GameObject DuckTutorial;
    public GameObject ThrowBallTutorial;
    public GameObject Dialog;
    public Text Dialog_Text;

    /// <summary>
    /// A _tutorial value with no matching case falls through the switch and changes nothing.
    /// </summary>
    public void ShowOrHide(_tutorial type, bool Value)
    {
        switch (type)
        {
            case _tutorial.Joystick:
                Joystick.SetActive(Value);
                break;
            case _tutorial.UseButton:
                UseButton.SetActive(Value);
                break;
            case _tutorial.PickUp:
                PickUp.SetActive(Value);
                break;
            case _tutorial.Open:
                Open.SetActive(Value);
                break;
            case _tutorial.swipe:
                Swipe.SetActive(Value);
                break;
            case _tutorial.Level1:
                Level1Tutorial.SetActive(Value);
                break;
            case _tutorial.Level2:
                Level2Tutorial.SetActive(Value);
                break;
            case _tutorial.insects:
                Insects.SetActive(Value);
                break;
            case _tutorial.snowballs:
                Snowballs.SetActive(Value);
                break;
            case _tutorial.timer:
                Timer.SetActive(Value);
                break;
            case _tutorial.foodTimer:
                FoodTimerTutorial.SetActive(Value);
                break;
            case _tutorial.snowmanOk:
                SnowmanOk.SetActive(Value);
                break;
            case _tutorial.snomanScale:
                SnowmanScale.SetActive(Value);
                break;
            case _tutorial.duckTutorial:
                DuckTutorial.SetActive(Value);
                break;
            case _tutorial.throwBallTutorial:
                ThrowBallTutorial.SetActive(Value);
                break;
        }
    }

    public void DialogBox(bool value, string text)
    {
        // Only the first child of Dialog is toggled, so Dialog stays active and can run
        // coroutines. Dialog_Text is rewritten even when hiding, which is why callers pass text on
        // false.
        Dialog.transform.GetChild(0).gameObject.SetActive(value);
        Dialog_Text.text = text;
    }

    /// <summary>
    /// Unlike DialogBox(false, ...), this leaves the current text untouched.
    /// </summary>
    void HideDialogBox()
    {
        Dialog.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Coroutine that waits time seconds and then hides the box, so DialogBox can show it again.
    /// </summary>
    public System.Collections.IEnumerator HideDialogueBox(float time)
    {
        yield return new WaitForSeconds(time);
        HideDialogBox();
    }
}
