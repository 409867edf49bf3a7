/*
 * Runs the grill step of the pet-food task. When meat is dropped, DropTask sets HaveMeat, enables
 * tc and shows the use button. BBQ then starts cooking once: it plays sound, shows smoke and moves
 * the busy player to finalposition with the cooking animation. Three seconds later initPart2 frees
 * the player, disables this collider and shows BBQPlate. Without meat, BBQ shows a hint for 3
 * seconds, and show keeps a second hint from overlapping.
 */
using UnityEngine;

public class FindPetFood : MonoBehaviour
{
    public bool HaveMeat;
    public bool dobbq;
    public Transform finalposition;
    public GameObject smoke;
    public Collider tc;
    bool show;
    public GameObject BBQPlate;
    public GameObject meat;
    public bool hasPlate;

    /// <summary>
    /// Stays -1 until cooking finishes, when initPart2 sets it to 0.
    /// </summary>
    public int meatDropped = -1;

    public void BBQ()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

        if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            smoke.SetActive(true);

            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            dobbq = true;

            Invoke("initPart2", 3f);
        }
        else if (!show)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill");
            show = true;
            Invoke("HideShow", 3f);
        }
    }

    void initPart2()
    {
        meatDropped = 0;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        BBQPlate.SetActive(true);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);

    }

    public void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill");
    }
}
