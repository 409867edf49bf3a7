/*
 * Places a carried object on a drop spot and then hands off to whatever level logic is present.
 * Drop runs at most once per component. It hides the pickup button, reparents the object under
 * DropPosition, places it by one of three modes, resets its local rotation and untags it. It then
 * walks an ordered chain of checks (scene-wide FindObjectOfType lookups, components on
 * DropPosition or its parent, and the object's own name) and acts on the first that matches. When
 * none matches, it completes the quest task directly. EndTask is the delayed finisher that some
 * branches schedule.
 */
using UnityEngine;

public class DropTask : MonoBehaviour
{
    /// <summary>
    /// Used only when onPlaceDrop is off: true snaps the object onto DropPosition's origin, while
    /// false copies DropPosition's own local position, which is then read relative to DropPosition
    /// itself.
    /// </summary>
    public bool dropaschild;
    /// <summary>
    /// Takes precedence over dropaschild: the object keeps its world x and z and only moves to
    /// DropPosition's height.
    /// </summary>
    public bool onPlaceDrop;
    public Transform DropPosition;
    /// <summary>
    /// Latch set by Drop so that later calls do nothing; nothing in this class resets it.
    /// </summary>
    bool isDroped;
    void Start()
    {
        isDroped = false;
    }
    public void Drop()
    {
        if (!isDroped)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            // SetParent keeps the world position by default, so after reparenting the object still
            // sits where it was held until one of the placement modes below moves it.
            transform.SetParent(null);
            transform.SetParent(DropPosition);
            // Example: an object held at (2, 1.4, 5) over a DropPosition at height 0.8 ends at (2,
            // 0.8, 5).
            if (onPlaceDrop)
                transform.position = new Vector3(transform.position.x, DropPosition.position.y, transform.position.z);
            else if (dropaschild)
                transform.localPosition = Vector3.zero;
            else
                transform.localPosition = DropPosition.localPosition;
            // Rotation is reset relative to DropPosition in every mode, so the object takes the
            // drop spot's orientation unless a branch below overrides it.
            transform.localEulerAngles = Vector3.zero;
            isDroped = true;
            // Other code here marks pickable objects with the PickupItem tag, and clearing the tag
            // takes this one out of that set.
            gameObject.transform.tag = "Untagged";

            // In a BBQ scene the drop ends here: the grill is used next, so the chain below (whose
            // last branch completes the task) must not run.
            if (FindObjectOfType<BBQTask>())
            {
                // Overrides the placement mode. The object goes to DropPosition's world position,
                // and DropPosition's local angles are applied as the child's local angles, so they
                // combine with DropPosition's own rotation rather than matching it.
                transform.position = DropPosition.position;
                transform.localEulerAngles = DropPosition.localEulerAngles;
                FindObjectOfType<BBQTask>().HaveMeat = true;
                FindObjectOfType<BBQTask>().tc.enabled = true;
                FindObjectOfType<BBQTask>().ShowUseButton();
                return;
            }
            // This check sits outside the chain: the green paint bucket also switches off the drop
            // spot's box collider, and the chain below still runs.
            if (gameObject.name == "PaintBucketGreen")
                DropPosition.GetComponent<BoxCollider>().enabled = false;

            // From here only the first matching branch runs, so order matters: scene-wide checks
            // such as this one come before the checks on DropPosition, and a scene that contains
            // one of them never reaches the later branches.
            if (FindObjectOfType<FindPetFood>())
            {
                transform.position = DropPosition.position;
                transform.localEulerAngles = DropPosition.localEulerAngles;
                // Sets the state that FindPetFood.BBQ checks: with HaveMeat true, the next use
                // starts cooking instead of showing the "place meat" hint.
                FindObjectOfType<FindPetFood>().HaveMeat = true;
                FindObjectOfType<FindPetFood>().tc.enabled = true;
                FindObjectOfType<FindPetFood>().ShowUseButton();
            }
            else if (FindObjectOfType<WashTask>())
            {
                transform.position = DropPosition.position;
                transform.localEulerAngles = DropPosition.localEulerAngles;
                FindObjectOfType<WashTask>().hasCloths = true;
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                // The clothes object is removed 2 seconds after the drop.
                Destroy(gameObject, 2);
            }
            else if (FindObjectOfType<DropPlantTask>())
            {
                transform.position = DropPosition.position;
                transform.localEulerAngles = Vector3.zero;
                FindObjectOfType<DropPlantTask>().Droped();
            }
            else if (DropPosition.parent.GetComponent<CookingTask>())
            {
                // CookingTask is looked up on DropPosition's parent rather than on DropPosition,
                // so this check needs DropPosition to have a parent.
                transform.position = DropPosition.position;
                transform.localEulerAngles = Vector3.zero;
                DropPosition.parent.GetComponent<CookingTask>().PanPlaced();
            }
            else if (FindObjectOfType<SocksTask>())
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks Honey!");
                // Completion is delayed 2 seconds through EndTask, which also clears the player's
                // busy flag.
                Invoke("EndTask", 2);
            }
            else if (FindObjectOfType<DustbinTask>())
            {
                // DustbinTask counts each ball, and the dropped object itself is removed at once.
                FindObjectOfType<DustbinTask>().throwPaperBall();
                Destroy(gameObject);
            }
            else
            if (DropPosition.GetComponent<ChipsPlace>() && !DropPosition.GetComponent<ChipsPlace>().check)
            {
                // Reached only while ChipsPlace.check is false; once it is true, a drop on the
                // same spot falls through to the checks below.
                DropPosition.GetComponent<ChipsPlace>().PlaceChips();
            }
            else
            if (DropPosition.GetComponent<BagBookBallDrop>())
            {
                DropPosition.GetComponent<BagBookBallDrop>().PlaceObject();
            }
            else
            if (DropPosition.GetComponent<MakeTableTask>())
            {
                DropPosition.GetComponent<MakeTableTask>().PlaceSpoonFork();
            }
            else if (FindObjectOfType<Level12aManager>())
            {
                FindObjectOfType<Level12aManager>().bookHidden = true;
                FindObjectOfType<Level12aManager>().Mom.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else if (FindObjectOfType<study_level_manager>() && gameObject.name.Contains("English"))
            {
                // Only objects whose name contains English reach this branch, and the dropped book
                // is destroyed whether or not a Bowl is found.
                Debug.Log("book ***********");
                if (GameObject.Find("Bowl"))
                {
                    Debug.Log("bag founded");
                    GameObject.Find("Bowl").tag = "PickupItem";
                    GameObject.Find("Bowl").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("Bowl").GetComponent<BoxCollider>().enabled = true;

                    GameObject.Find("Bowl").transform.GetChild(0).gameObject.SetActive(true);
                    Destroy(gameObject);
                }
                Destroy(gameObject);
            }
            else if (FindObjectOfType<burning_appliance>() && gameObject.name.Contains("Toaster"))
            {
                Debug.Log("throwing toaster");
                // If no object named bin exists, the toaster stays and new_Bowl is not enabled.
                if (GameObject.Find("bin"))
                {
                    GameObject.Find("bin").transform.GetChild(0).gameObject.SetActive(false);
                  
                    Destroy(gameObject);
                    GameObject.Find("new_Bowl").GetComponent<BoxCollider>().enabled = true;
                    GameObject.Find("new_Bowl").transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            else if (GameObject.Find("sick_boilwater(Clone)") && gameObject.name.Contains("Water"))
            {
                FindObjectOfType<CharacterIK>().isActiveIK = false;
                // TaskComplete gets true here, unlike every other completion in this file.
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            else if (DropPosition.GetComponent<ServeDesert>())
            {
                DropPosition.GetComponent<ServeDesert>().DesertServed();
            }
            else if (FindObjectOfType<BabyBehavior>() && gameObject.name != "Baby")
            {
                // Both BabyBehavior branches split on the object's name: any other object starts
                // the behaviour and disables this component, while Baby itself gets a fixed pose
                // and completes the task.
                FindObjectOfType<BabyBehavior>().StartBehavior();
                gameObject.GetComponent<DropTask>().enabled = false;
            }
            else if (FindObjectOfType<BabyBehavior>() && gameObject.name == "Baby")
            {
                // Fixed local offsets relative to DropPosition replace the placement mode chosen
                // above.
                transform.localPosition = new Vector3(0.192f, -0.37f, 0.0f);
                transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0f);
                FindObjectOfType<QuestSystem>().TaskComplete();
            }
            else if (gameObject.name == "TeddySitting")
            {
                transform.localPosition = new Vector3(-0.02300309f, 0.02399105f, 0.09499984f);
                transform.localEulerAngles = new Vector3(64.79866f, 291.8709f, 118.6323f);
                FindObjectOfType<QuestSystem>().TaskComplete();
            }
            else if (FindObjectOfType<StainTask>())
            {
                FindObjectOfType<StainTask>().Wash();
                Destroy(gameObject, 2);
            }
            else if (FindObjectOfType<PaintBrushBehavior>())
            {
                FindObjectOfType<PaintBrushBehavior>().StartBehavior();
            }
            else if (FindObjectOfType<MakeFoodTask>())
            {
                // The pan is told which item arrived by its object name. sugarBowl then unlocks
                // saltBowl, and saltBowl unlocks chcoco_powderBowl, by tagging them PickupItem,
                // which gives a fixed ingredient order.
                FindObjectOfType<MakeFoodTask>().addItemsInPan(gameObject.name.ToString());
                if (gameObject.name == "sugarBowl")
                {
                    GameObject.Find("saltBowl").tag = "PickupItem";
                }
                else if (gameObject.name == "saltBowl")
                {
                    GameObject.Find("chcoco_powderBowl").tag = "PickupItem";
                }

                // chocolateBowl stays in the scene and instead hides sidetable's first child;
                // every other ingredient is destroyed.
                if(gameObject.name == "chocolateBowl")
                {
                    GameObject.Find("sidetable").transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }             
            }
            else if (FindObjectOfType<Level11bManager>())
            {
                FindObjectOfType<Level11bManager>().OnGiftDropped();
            }
            else if (FindObjectOfType<Level13Manager>())
            {
                FindObjectOfType<Level13Manager>().OnItemDropped(gameObject.name);
            }
            else if (FindObjectOfType<FixPipe>())
            {
                FindObjectOfType<FixPipe>().OnFixedPipeUsed(gameObject.name.ToString());
                Destroy(gameObject);
            }
            else if (FindObjectOfType<Level9Manager>())
            {
                FindObjectOfType<Level9Manager>().OnGiftDropped(gameObject.name.ToString());
            }
            else if (gameObject.name.Contains("Deco"))
            {
                // Turns off the glow marker for this decoration's slot before the object is posed.
                GameObject.Find("Positions").GetComponent<DropPlaceTargets>().ActivateGlow(gameObject.name, false);
                // Decorations follow a fixed sequence: each DecoN gets a hard-coded local pose and
                // enables DecoN+1's collider. Deco3 and Deco5 also advance the objective, and
                // Deco6 makes the player busy and ends the task 2 seconds later.
                if (gameObject.name == "Deco1")
                {
                    transform.localPosition = new Vector3(-0.6f, 0.65f, -0.35f);
                    transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                    GameObject.Find("Deco2").GetComponent<BoxCollider>().enabled = true;
                }
                else if (gameObject.name == "Deco2")
                {
                    transform.localPosition = new Vector3(0.05f, 0.6f, 0);
                    transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                    GameObject.Find("Deco3").GetComponent<BoxCollider>().enabled = true;
                }
                else if (gameObject.name == "Deco3")
                {
                    transform.localPosition = new Vector3(-0.45f, 1, -0.3f);
                    transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                    SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                    GameObject.Find("Deco4").GetComponent<BoxCollider>().enabled = true;
                }
                else if (gameObject.name == "Deco4")
                {
                    transform.localPosition = new Vector3(0.5f, -0.5f, 0.25f);
                    transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    GameObject.Find("Deco5").GetComponent<BoxCollider>().enabled = true;
                }
                else if (gameObject.name == "Deco5")
                {
                    transform.localPosition = new Vector3(0.2f, -0.5f, 0.3f); ;
                    transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                    SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                    GameObject.Find("Deco6").GetComponent<BoxCollider>().enabled = true;
                }
                else if (gameObject.name == "Deco6")
                {
                    transform.localPosition = new Vector3(-0.45f, 0.6f, -0.3f); ;
                    transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    Invoke("EndTask", 2f);
                }
            }
            else
                FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }

    /// <summary>
    /// Scheduled through Invoke by the SocksTask and Deco6 branches. It clears the busy flag, which
    /// only the Deco6 branch sets, before completing the quest task.
    /// </summary>
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

}
