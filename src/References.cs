/*
 * Scene singleton holding shared UI objects that other scripts reach through
 * SingletonForScripts<References>.Instance, such as the fade overlay, action buttons, bar text,
 * timer images and joystick. ShowHideButton maps a ButtonType to its button object and toggles it.
 * Two fade helpers make the overlay opaque and then fade it out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class References : SingletonForScripts<References>
{
    public GameObject Fade;
    [Header("UI Elements Hide/Show")]
    public GameObject PickUp, Use, Open, Interact, Talk, HelpButton, AttackButton, walkButton, runButton,
    DuckButton, ThrowBallButton, PauseButton, OkButton, PlayControlls;
    public Sprite runSprite, walkSprite;
    public Text BarText;
    public Image TimerImage;

    public GameObject Timer_Digital;
    public GameObject DigitalClockSprite;
    public Text DigitalTimer;
    public Text Timer_Text;

    public GameObject JoyStick;
    public Transform[] playerPositions;
    public GameObject[] players;

    public GameObject Ct1, Ct2;

    void Start()
    {

    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. The overlay goes fully opaque at once,
    /// holds for 0.1 s and fades to clear over 1 s. It is deactivated once that second has passed.
    /// </summary>
    public IEnumerator FadeIn()
    {
        Fade.SetActive(true);
        Fade.GetComponent<Image>().CrossFadeAlpha(1f, 0, true);
        yield return new WaitForSeconds(0.1f);
        Fade.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
        yield return new WaitForSeconds(1);
        Fade.SetActive(false);
    }

    /// <summary>
    /// Same fade without the waits, so the overlay is left active afterwards.
    /// </summary>
    public void FadeIne()
    {
        Fade.SetActive(true);
        Fade.GetComponent<Image>().CrossFadeAlpha(1f, 0, true);
        Fade.GetComponent<Image>().CrossFadeAlpha(0, 1, true);
    }

    /// <summary>
    /// Any ButtonType without a case falls to default and changes nothing.
    /// </summary>
    public void ShowHideButton(ButtonType _type, bool value)
    {
        switch (_type)
        {
            case ButtonType.OpenButton:
                Open.SetActive(value);
                break;
            case ButtonType.UseButton:
                Use.SetActive(value);
                break;
            case ButtonType.PickupButton:
                PickUp.SetActive(value);
                break;
            case ButtonType.TalkButton:
                Talk.SetActive(value);
                break;
            case ButtonType.HelpButton:
                HelpButton.SetActive(value);
                break;
            case ButtonType.AttackButton:
                AttackButton.SetActive(value);
                break;
            case ButtonType.duck:
                DuckButton.SetActive(value);
                break;
            case ButtonType.throwBall:
                ThrowBallButton.SetActive(value);
                break;
            case ButtonType.pause:
                PauseButton.SetActive(value);
                break;
            case ButtonType.walk:
                walkButton.SetActive(value);
                break;
            case ButtonType.run:
                runButton.SetActive(value);
                break;
            case ButtonType.ok:
                OkButton.SetActive(value);
                break;
            case ButtonType.JoyStyick:
                JoyStick.SetActive(value);
                break;
            default:
                break;
        }
    }
}
