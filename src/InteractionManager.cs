/*
 * Tracks what the player can currently interact with, from trigger contacts on the player object.
 * Entering a trigger fills a target field based on its tag and name: `ToPickUp`, `ToUse`,
 * `ToOpen`, `ToTalk` or `ToHelp`. It also shows the matching button through the `References`
 * singleton, and leaving the trigger clears them again. Other scripts read these fields, for
 * example `PlayerController` reads `ToUse` and `AntInfestation` reads `ToPickUp`. Tutorial prompts
 * appear only in Level1 and Level2. `DestroyOnNewTask` clears the current objects between tasks.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class InteractionManager : MonoBehaviour
{
    /// <summary>
    /// While true, `OnTriggerExit` stops before clearing any targets or buttons, so leaving a
    /// trigger mid-pickup keeps the current targets.
    /// </summary>
    public bool isBussyinPicking;

    public bool Using, Picking, Opening, talking;

    public GameObject ToHelp { get; set; }

    public GameObject ToUse;

    public GameObject ToPickUp;

    public GameObject ToOpen;

    public GameObject ToInteract;

    public GameObject ToTalk { get; set; }

    public GameObject ToHit { get; set; }

    public GameObject SnowballPointer;

    /// <summary>
    /// Keeps the run button hidden for as long as the player stays in a `RunButtonTrigger`.
    /// `OnTriggerExit` shows it again.
    /// </summary>
    private void OnTriggerStay(Collider c)
    {
        //runButton
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            SingletonForScripts<References>.Instance.runButton.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.name.Contains("SwitchCam"))
        {
            // The trigger is turned off so it reports the bus stop only once.
            c.gameObject.SetActive(false);
            FindObjectOfType<Level18Manager>().ReachedAtBusStop();
        }

        //runButton
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            // Forces walking and resets the button to the run sprite. This matches `ToggleRun`,
            // which shows the run sprite while walking.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isRun = false;
            SingletonForScripts<References>.Instance.runButton.GetComponent<UnityEngine.UI.Image>().sprite = SingletonForScripts<References>.Instance.runSprite;

            SingletonForScripts<References>.Instance.runButton.SetActive(false);
        }

        // This and the next check can both match when hands are free and a basket is held. They
        // then do the same thing twice.
        if (c.gameObject.CompareTag("PickupItem") && !GetComponent<HandPosition>().Grabed)
        {
            ShowPickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        // With a basket in hand, pickup items stay available even if `HandPosition.Grabed` is
        // true.
        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            ShowPickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        if (c.gameObject.CompareTag("wrongItem") && !GetComponent<HandPosition>().Grabed)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        // Open items react on contact: the door opens straight away, with no button press.
        if (c.gameObject.CompareTag("OpenItem"))
        {
            ToOpen = c.gameObject;
            FindObjectOfType<InteractionManager>().ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
        }

        // This only applies when nothing is held.
        if (c.gameObject.CompareTag("UseItem") && ToPickUp == null)
        {
            if (c.gameObject.name == "Piano" && c.gameObject.GetComponent<PlaySequence>() != null) //play level1 piano
            {
                // The piano is unusable until `AngryYoungMan` sets `askedGrandpa`. The `return`
                // also skips every later check for this collider.
                if (!c.gameObject.GetComponent<PlaySequence>().askedGrandpa)
                {
                    return;
                }
            }

            // For "Cook" triggers, the usable object is the parent. The `return` skips the
            // held-item block below.
            if (c.gameObject.name.Contains("Cook"))
            {
                ShowUseTutorial();
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
                return;
            }
            else
            {
                ShowUseTutorial();
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject;
            }

        }

        // This also runs after the empty-hand branch above. There `ToPickUp` is null, so only the
        // `DropMeat` and "Snow" checks below apply.
        if (c.gameObject.CompareTag("UseItem"))
        {

            if (ToPickUp != null)
            {
                if (ToPickUp.name.Contains("Sponge") || ToPickUp.name.Contains("fireextinguisher") || ToPickUp.name.Contains("Meat"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }
                else if (ToPickUp.name.Contains("Deeppan"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject.transform.parent.gameObject;
                }
                else
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }

                // The camera follow height goes up to 1.2 near snow, and `OnTriggerExit` puts it
                // back to 0.6.
                if (ToUse.name.Contains("Snow"))
                {
                    FindObjectOfType<SmoothFollow>().height = 1.2f;
                }

            }

            // This cancels the use button shown above unless the object named "Grill" has a plate.
            // `GameObject.Find` requires that object to exist.
            if (c.gameObject.GetComponent<DropMeat>() != null)
            {
                if (!GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                }
            }



            // Snow triggers always use their parent, which overrides any `ToUse` set earlier in
            // this call.
            if (c.gameObject.name.Contains("Snow"))
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
            }
        }

        // A spray point is matched either by tag or by a name containing "sprayPoint". Either way,
        // it needs something held and redirects `ToUse` to the `MorteinController` object.
        if (c.gameObject.CompareTag("SprayPoint") && GetComponent<InteractionManager>().ToPickUp != null)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<MorteinController>().gameObject;
        }

        if (c.gameObject.name.Contains("sprayPoint") && GetComponent<InteractionManager>().ToPickUp != null)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<MorteinController>().gameObject;
        }

        // The pickup button is reused to drop the held item here.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {

            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);

            // Racks and tables reject each other's items: the button is hidden again when a
            // "Table" item meets "Racks", and the other way round.
            if (c.gameObject.name.Contains("Racks"))
            {
                if (ToPickUp.name.Contains("Table"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (c.gameObject.name.Contains("Table"))
            {
                if (ToPickUp.name.Contains("Racks"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (FindObjectOfType<NeighbourTasks>() != null)
            {
                // When `NeighbourTasks` exists, the drop place itself replaces the held item as
                // `ToPickUp`.
                ToPickUp = c.gameObject;
            }
        }

        // Only non-bully animals with an `AnimalBehaviour` can be talked to or helped. Talk and
        // help are set on their own, so each one keeps the first NPC entered until exit.
        if (c.gameObject.CompareTag("NPC") && ToTalk == null
            && c.GetComponent<AnimalBehaviour>() != null && !c.GetComponent<AnimalBehaviour>().isBully)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.TalkButton, true);
            ToTalk = c.gameObject;
        }

        if (c.gameObject.CompareTag("NPC") && ToHelp == null
            && c.GetComponent<AnimalBehaviour>() != null && !c.GetComponent<AnimalBehaviour>().isBully)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.HelpButton, true);
            ToHelp = c.gameObject;
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            SingletonForScripts<References>.Instance.runButton.SetActive(true);
        }

        // `Collider` converts to false once destroyed, so this skips colliders removed during the
        // frame.
        if (c)
        {
            if (c.name.Contains("Snow"))
            {
                FindObjectOfType<SmoothFollow>().height = 0.6f;
            }
        }

        if (isBussyinPicking)
        {
            return;
        }

        // An item that is held (`Grabed`) stays in `ToPickUp` when the player leaves its trigger.
        // Only an item that isn't held is dropped as a target.
        if (c.gameObject.CompareTag("wrongItem") && !GetComponent<HandPosition>().Grabed)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            HidePickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        if (c.gameObject.CompareTag("PickupItem") && !GetComponent<HandPosition>().Grabed)
        {
            HidePickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        if (c.gameObject.CompareTag("SprayPoint"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            // Leaving a spray point points `ToUse` back at the object named "Spray", which is null
            // if no such object exists.
            ToUse = GameObject.Find("Spray");
        }

        if (c.gameObject.CompareTag("OpenItem"))
        {
            HideOpenTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.OpenButton, false);
            Opening = false;
            ToOpen = null;
        }

        if (c.gameObject.CompareTag("UseItem"))
        {
            HideUseTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            Using = false;
            ToUse = null;
        }

        // This only hides the button. `ToPickUp` is kept so the item is still held.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        }

        // Leaving any NPC clears the talk, help and hit targets together.
        if (c.gameObject.CompareTag("NPC"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.TalkButton, false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.HelpButton, false);
            talking = false;

            ToTalk = null;
            ToHelp = null;
            ToHit = null;
        }
    }

    /// <summary>
    /// This and the other tutorial helpers only act in Level1 and Level2. In other levels, they do
    /// nothing.
    /// </summary>
    private void ShowPickUpTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, true);
        }
    }

    private void HidePickUpTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, false);
        }
    }

    private void ShowOpenTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, true);
        }
    }

    private void HideOpenTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, false);
        }
    }

    private void ShowUseTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, true);
        }
    }

    private void HideUseTutorial()
    {
        if (Constants.selectedLevel == LevelType.Level1 || Constants.selectedLevel == LevelType.Level2)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
    }

    public void StartMusic()
    {
    }

    /// <summary>
    /// Frees the player and ends piano play in each `PianoTask` or `PlayPiano` that is present.
    /// </summary>
    public void StopMusic()
    {
        GetComponent<PlayerController>().isBusy = false;
        if (FindObjectOfType<PianoTask>())
        {
            FindObjectOfType<PianoTask>().EndPianoPlay();
        }

        if (FindObjectOfType<PlayPiano>())
        {
            FindObjectOfType<PlayPiano>().EndPianoPlay();
        }
    }

    /// <summary>
    /// Resets the player between tasks: it releases the grab and destroys any current use, pickup
    /// or open object. It also clears the "normal" animator trigger and hides the open, use and
    /// pickup buttons and their tutorials.
    /// </summary>
    public void DestroyOnNewTask()
    {
        GetComponent<HandPosition>().Grabed = false;
        if (ToUse != null)
        {
            Destroy(ToUse);
        }

        if (ToPickUp != null)
        {
            Destroy(ToPickUp);
        }

        if (ToOpen != null)
        {
            Destroy(ToOpen);
        }

        GetComponent<Animator>().ResetTrigger("normal");
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.OpenButton, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);

        HideOpenTutorial();
        HidePickUpTutorial();
        HideUseTutorial();
    }
}
