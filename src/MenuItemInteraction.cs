/*
 * Receives the player's UI button presses and routes each one by a string type to player
 * components or to the object currently held in InteractionManager. The use button fans out into
 * UseButton, which tests ToUse's name and attached components against many task scripts and calls
 * each one that matches. Several can match on one press. ItManager is only set after QuestSystem
 * raises onInitializeDone, so "open" and "use" presses depend on that event having fired. A small
 * counter over messages drives a two-step study dialog that ends the quest.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuItemInteraction : MonoBehaviour
{
    public GameObject PianoUi;

    /// <summary>
    /// Cached from the Player-tagged object in OnStart; it stays null until the quest system
    /// finishes initializing.
    /// </summary>
    InteractionManager ItManager;

    /// <summary>
    /// Index i walks this array: entry 0 is shown on the first study interaction and entry 1 after
    /// the bowl is handed over.
    /// </summary>
    string[] messages = new string[] { "Mom! Please give me my English Book and School Bag", "Thank You Mom!" };
    int i = 0;

    private void OnEnable()
    {
        // The subscription lives only while the component is enabled, and is paired with the
        // removal in OnDisable.
        QuestSystem.onInitializeDone += OnStart;
    }

    private void OnDisable()
    {
        QuestSystem.onInitializeDone -= OnStart;
    }

    void OnStart()
    {
        ItManager = GameObject.FindWithTag("Player").GetComponent<InteractionManager>();
    }

    #region Get Button Type
    /// <summary>
    /// Matches on exact, case-sensitive strings set on each button. An unrecognised type does
    /// nothing.
    /// </summary>
    public void OnButtonPress(string _type)
    {
        switch (_type)
        {
            case "open":
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("open");
                // The open and pickup cases hide the pressed button itself, through the
                // EventSystem's current selection, so it cannot be pressed twice.
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                ItManager.ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
                break;

            case "use":
                UseButton();
                break;

            case "pickup":
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                GameObject.FindWithTag("Player").GetComponent<HandPosition>().PickAnimate();
                break;

            case "help":
                TalkingBehaviour talk_help = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                talk_help.Set_CurrentTalkType("help");
                talk_help.Talk_To_NPC();
                break;

            case "talk":
                TalkingBehaviour talk_greet = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                talk_greet.Set_CurrentTalkType("greet");
                talk_greet.Talk_To_NPC();
                break;

            case "Run":
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().ToggleRun();
                break;

            // Forwarded only when a Level6Manager exists in the scene; otherwise the press is
            // ignored.
            case "OkButton":
                if (FindObjectOfType<Level6Manager>())
                {
                    FindObjectOfType<Level6Manager>().OnOkButtonPressed();
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Hides the dialog while writing the current messages[i] into its text. The hidden box
    /// therefore holds the latest line.
    /// </summary>
    void hide_dialogue()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, messages[i]);
    }
    /// <summary>
    /// Reports the quest task as complete, with a true argument; it is scheduled 2 seconds after
    /// the final study message.
    /// </summary>
    void pause_ending()
    {
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    /// <summary>
    /// Makes NextObjective advance only once across repeated study uses without the bowl. It is
    /// reset after the bowl step.
    /// </summary>
    bool once;
    #region Use Button Method
    /// <summary>
    /// The checks below are independent ifs, not a chain, so one ToUse object can trigger more than
    /// one handler if its name and components match several. ToUse must be non-null, since nearly
    /// every branch reads it.
    /// </summary>
    void UseButton()
    {
        // Only in levels before Level3, and only while the tutorial's UseButton object is
        // assigned, the use-button hint is hidden on the first use.
        if (Constants.selectedLevel < LevelType.Level3 && SingletonForScripts<TutorialManager>.Instance.UseButton)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }

        if (ItManager.ToUse.transform.FindChild("glow"))
        {
            ItManager.ToUse.transform.FindChild("glow").gameObject.SetActive(false);
        }
        if (ItManager.ToUse.transform.FindChild("arrowhead"))
        {
            ItManager.ToUse.transform.FindChild("arrowhead").gameObject.SetActive(false);
        }
        // Name checks use Contains, so any object whose name includes the word matches, including
        // clone suffixes.
        if (ItManager.ToUse.name.Contains("Police"))
        {
            FindObjectOfType<Level18Manager>().TaskComplete();
        }
        // Studying branch. The first use, without the bowl in hand, shows messages[0] and points
        // the arrows at step 0. A later use holding "Bowl" moves i to 1, shows messages[1], skips
        // the arrow update because i < 1 fails, and, since 1 equals messages.Length - 1, untags
        // the girl and ends the quest after 2 seconds.
        if (ItManager.ToUse.name.Contains("studying"))
        {
            if (FindObjectOfType<InteractionManager>().ToPickUp == null || FindObjectOfType<InteractionManager>().ToPickUp.name != "Bowl")
            {
                if (!once)
                {
                    SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                    once = true;
                }
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, messages[i]);
                SingletonForScripts<References>.Instance.Use.SetActive(false);
                FindObjectOfType<study_level_manager>().Show_Hide_arrows(i);
                Invoke("hide_dialogue", 3);
                // Untagging the girl takes her out of whatever tag-based lookup marks her as
                // usable.
                GameObject.Find("studyingGIRL").tag = "Untagged";
            }
            else if (FindObjectOfType<InteractionManager>().ToPickUp.name == "Bowl")
            {
                // i is never reset, so the bowl step is meant to happen once. Another pass would
                // move i past the array.
                i++;
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                FindObjectOfType<HandPosition>().PickAnimate();
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, messages[i]);
                SingletonForScripts<References>.Instance.Use.SetActive(false);
                if (i < 1)
                {
                    FindObjectOfType<study_level_manager>().Show_Hide_arrows(i);
                }
                Invoke("hide_dialogue", 5);
                once = false;
                if (i == messages.Length - 1)
                {
                    Invoke("hide_dialogue", 3);
                    GameObject.Find("studyingGIRL").tag = "Untagged";
                    Invoke("pause_ending", 2);
                }

            }

        }
        // The read-story branch only acts while the sick_bedtime clone exists: it destroys it,
        // moves the MOM clone to a fixed local offset, spawns the reading prefab from Resources,
        // and points the follow camera at MOM (1)'s first child.
        if (ItManager.ToUse.name.Contains("readstory"))
        {
            if (GameObject.Find("sick_bedtime(Clone)"))
            {
                Destroy(GameObject.Find("sick_bedtime(Clone)"));
                GameObject.Find("MOM(Clone)").transform.localPosition =new Vector3(0.06f,0.178f,-0.19f);
                Instantiate(Resources.Load("ui_winterStory/sick_readBook"));
                if (FindObjectOfType<SmoothFollow>().target)
                {
                    Debug.Log("founded cam");
                    if (GameObject.Find("MOM (1)"))
                    {
                        Debug.Log("another mom founded");
                    }
                    // This lookup needs an object named "MOM (1)" to exist by this point, which
                    // would come from the prefab spawned above.
                    FindObjectOfType<SmoothFollow>().target = GameObject.Find("MOM (1)").transform.GetChild(0).transform;
                }
            }
          
        }
        // Level controllers found in the scene are notified on every use press, whatever ToUse is.
        // They decide for themselves whether the press matters.
        if (FindObjectOfType<Level8Controller_New>())
        {
            FindObjectOfType<Level8Controller_New>().OnNeighbourUsed();
        }

        if (ItManager.ToUse.GetComponent<CleanSnow>())
        {
            ItManager.ToUse.GetComponent<CleanSnow>().ShovelButtonPressed();
        }
        if (ItManager.ToUse.GetComponent<MakeFoodTask>())
        {
            ItManager.ToUse.GetComponent<MakeFoodTask>().OnStoveTurnedOnOrOff();
        }
        if (ItManager.ToUse.GetComponent<BoilWater>())
        {
            ItManager.ToUse.GetComponent<BoilWater>().OnStoveTurnedOn();
        }
        // A door counts as the car-drive trigger only in a scene that also holds a BoilWater task.
        if (ItManager.ToUse.name.Contains("Door") && FindObjectOfType<BoilWater>())
        {
            FindObjectOfType<Level7Manager>().EnableCarDrive();
        }
        if (ItManager.ToUse.GetComponent<TVTurnOn>())
        {
            ItManager.ToUse.GetComponent<TVTurnOn>().SwitchOff();
        }
        if (ItManager.ToUse.GetComponent<NeighbourTasks>())
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            ItManager.ToUse.GetComponent<NeighbourTasks>().ToUseClicked();
        }

        if (ItManager.ToUse.transform.FindChild("glow"))
        {
            ItManager.ToUse.transform.FindChild("glow").gameObject.SetActive(false);
        }

        
        // After a door opens, both the use button and its tutorial hint are hidden so the player
        // is not offered the same door again.
        if (ItManager.ToUse.GetComponent<DoorOpener>())
        {
            ItManager.ToUse.GetComponent<DoorOpener>().Open();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }

        if (FindObjectOfType<Level12bManager>())
        {
            FindObjectOfType<Level12bManager>().OnAntennaHit(ItManager.ToUse.name); 
        }

        // Because of the else-if, Level13Manager gets the item only in scenes without a
        // Level12aManager.
        if (FindObjectOfType<Level12aManager>())
        {
            FindObjectOfType<Level12aManager>().OnMomInteraction();
        }
        else if (FindObjectOfType<Level13Manager>())
        {
            FindObjectOfType<Level13Manager>().OnItemPicked(ItManager.ToUse.name);
        }

        if (FindObjectOfType<Level6Manager>())
        {
            FindObjectOfType<Level6Manager>().OnSnowmanMaking();
        }

        if (ItManager.ToUse.GetComponent<MorteinController>())
        {
            ItManager.ToUse.GetComponent<MorteinController>().SprayMortein();
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("Spray");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUGSPRAYSOUND);
        }
        if (ItManager.ToUse.GetComponent<PostTask>())
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            ItManager.ToUse.GetComponent<PostTask>().PastePoster();
        }
        // Any Animator on the used object is enabled here, which lets its animation start on first
        // use.
        if (ItManager.ToUse.GetComponent<Animator>())
        {
            ItManager.ToUse.GetComponent<Animator>().enabled = true;
        }
        if (ItManager.ToUse.GetComponent<TvTask>())
        {
            ItManager.ToUse.GetComponent<TvTask>().SwitchOnOrOff();
        }
        if (ItManager.ToUse.GetComponent<LawnMowerTask>())
        {
            ItManager.ToUse.GetComponent<LawnMowerTask>().AttachWithPlayer(GameObject.FindWithTag("Player"));
        }
        if (ItManager.ToUse.GetComponent<PianoTask>())
        {
            ItManager.ToUse.GetComponent<PianoTask>().PlayPiano();
        }
        if (ItManager.ToUse.GetComponent<CookingTask>())
        {
            ItManager.ToUse.GetComponent<CookingTask>().UseCookingStove();
        }
        if (ItManager.ToUse.GetComponent<CleanCarTask>())
        {
            ItManager.ToUse.GetComponent<CleanCarTask>().CleanCar();
        }
        if (ItManager.ToUse.GetComponent<WashTask>())
        {
            ItManager.ToUse.GetComponent<WashTask>().Wash();
        }
        if (ItManager.ToUse.GetComponent<BBQTask>())
        {
            ItManager.ToUse.GetComponent<BBQTask>().BBQ();
        }
        if (ItManager.ToUse.GetComponent<FindPetFood>())
        {
            ItManager.ToUse.GetComponent<FindPetFood>().BBQ();
        }
        if (ItManager.ToUse.GetComponent<DropMeat>())
        {
            ItManager.ToUse.GetComponent<DropMeat>().MeatDrop();
        }
        if (ItManager.ToUse.GetComponent<WatchTask>())
        {
            ItManager.ToUse.GetComponent<WatchTask>().Sit();
        }
        if (ItManager.ToUse.GetComponent<FireTask>())
        {
            ItManager.ToUse.GetComponent<FireTask>().RemoveFire();
        }
        if (ItManager.ToUse.GetComponent<ShoppingTask>())
        {
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            ItManager.ToUse.GetComponent<ShoppingTask>().StartBehavior();
        }
        if (ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>())
        {
            ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>().PlaceBreakfast();
        }
        if (ItManager.ToUse.GetComponent<GiveLunchToChildren>())
        {
            ItManager.ToUse.GetComponent<GiveLunchToChildren>().GiveLunch();
        }
        // The pause button is found by tag and deactivated before a chat task starts; it must
        // exist and be active, or the lookup returns null.
        if (ItManager.ToUse.GetComponent<SolarSystemTask>())
        {
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);
            ItManager.ToUse.GetComponent<SolarSystemTask>().StartChat();
        }
        if (ItManager.ToUse.GetComponent<PuzzleGameTask>())
        {
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);
            ItManager.ToUse.GetComponent<PuzzleGameTask>().StartChat();
        }
        // The ant position object itself is passed on, so AntInfestation knows which spot to
        // clear.
        if (ItManager.ToUse.name.Contains("AntsPosition"))
        {
            FindObjectOfType<AntInfestation>().KillAnts(ItManager.ToUse);
        }
        if (ItManager.ToUse.GetComponent<DogWalk>())
        {
            ItManager.ToUse.GetComponent<DogWalk>().SetBehavior();
        }
        if (ItManager.ToUse.GetComponent<FeedTask>())
        {
            ItManager.ToUse.GetComponent<FeedTask>().Feed();
        }
        if (ItManager.ToUse.GetComponent<UseBottle>())
        {
            ItManager.ToUse.GetComponent<UseBottle>().PlayUseBottleAnimation();
        }
        // The TV switch advances the objective, plays the player's pick animation and hides the
        // walk button before the switch-off call.
        if (ItManager.ToUse.GetComponent<TvSwitch>())
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
            ItManager.ToUse.GetComponent<TvSwitch>().SwitchOff();
        }
        if (ItManager.ToUse.GetComponent<StainTask>())
        {
            ItManager.ToUse.GetComponent<StainTask>().StartMachine();
        }
        if (ItManager.ToUse.GetComponent<GetKidToSleepTask>())
        {
            ItManager.ToUse.GetComponent<GetKidToSleepTask>().StartBehavior();
        }
        if (ItManager.ToUse.GetComponent<PaintTask>())
        {
            ItManager.ToUse.GetComponent<PaintTask>().StartBehavior();
        }
        if (ItManager.ToUse.GetComponent<WallBehavior>())
        {
            ItManager.ToUse.GetComponent<WallBehavior>().StartPainting();
        }
        if (ItManager.ToUse.GetComponent<PlayPiano>())
        {
            ItManager.ToUse.GetComponent<PlayPiano>().Play_Piano();
        }
    }
    #endregion
}
