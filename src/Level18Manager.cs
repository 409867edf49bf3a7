/*
 * Scripts a bus scene. It can show a reused driving UI, bring out the bus, hide the player and
 * activate the mom NPC, then reacts when the bus reaches its stop and when the mom finishes her
 * path. With isMomInBus false, the mom walks to the bus and rides away with it; with it true, the
 * bus leaves after 3 seconds while she stays, optionally playing a two-line dialog. Both branches
 * end in TaskComplete, which hides the driving UI before reporting to QuestSystem.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class Level18Manager : MonoBehaviour
{

    public int startDriveDirection = 1;
    public Transform camFollow;
    public LookatTarget lookatCam;
    public GameObject NpcMom, bus;
    public bool isMomInBus, enableBusAtStart;
    GameObject MainPlayer;
    public Transform HidePosition;
    public bool CompleteLevelonStart;
    public bool showCarUI;
    public GameObject CarUI_Prefab;
    public bool hideCarUI;
    /// <summary>
    /// Static, so the driving UI is instantiated once and reused by later instances; a destroyed
    /// object tests false and is recreated.
    /// </summary>
    static GameObject CarUI;
    public bool showDialog;
    Vector3 dialogStartPosition;

    void Start()
    {
        if (CompleteLevelonStart)
        {
            // Skips all other setup and completes the level after 4 seconds.
            Invoke("TaskComplete", 4);
            return;
        }

        if (camFollow)
        {
            FindObjectOfType<SmoothFollow>().target = camFollow;
        }

        if (enableBusAtStart)
        {
            ReachedAtBusStop();
        }

        if (showCarUI)
        {
            if (!CarUI)
            {
                CarUI = Instantiate(CarUI_Prefab) as GameObject;
            }

            CarUI.SetActive(false);

            // The UI stays hidden for 4 seconds before ActiveUI shows it.
            Invoke("ActiveUI", 4);

            CarUI.GetComponent<CarDriveUI>().ToggleDrive(startDriveDirection);
        }

        if (hideCarUI)
        {
            CarUI.SetActive(false);
        }

        FindObjectOfType<QuestSystem>().ShowTaskFailPanel = true;
    }

    void ActiveUI()
    {
        GameObject jumpInidcator = GameObject.Find("Jump Indicator");
        if (jumpInidcator)
        {
            jumpInidcator.SetActive(false);
        }

        CarUI.SetActive(true);
    }

    void OnEnable()
    {
        // BusController.atStopPoint is static, so the handler is removed in OnDisable to keep a
        // disabled or destroyed manager from being called.
        BusController.atStopPoint += BusController_atStopPoint;
    }

    void OnDisable()
    {
        BusController.atStopPoint -= BusController_atStopPoint;
    }

    public void TaskComplete()
    {
        if (CarUI)
        {
            CarUI.SetActive(false);
        }

        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    public void TaskFail()
    {
        if (CarUI)
        {
            CarUI.SetActive(false);
        }

        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }

    //Singnal from Bus controller when bus reach at point
    public void ReachedAtBusStop()
    {

        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Hide Ui .... ");
            MenuManager menuMGR = FindObjectOfType<MenuManager>();
            
            // CarDriveUI keeps a reference to the menu, because once the menu is deactivated
            // FindObjectOfType no longer returns it.
            CarDriveUI.menuManager = menuMGR;
            menuMGR.gameObject.SetActive(false);
        }
        bus.SetActive(true);

        if (!isMomInBus)
        {
            lookatCam.gameObject.SetActive(true);
        }
        if (FindObjectOfType<CharacterIK>())
        {
            MainPlayer = FindObjectOfType<CharacterIK>().gameObject;
            if (HidePosition)
            {
                MainPlayer.GetComponent<PlayerController>().enabled = false;

                MainPlayer.transform.position = HidePosition.position;
            }
        }

        NpcMom.SetActive(true);
    }

    void EnableBusMove()
    {
        FindObjectOfType<BusController>().enableMove = true;
    }

    void BusController_atStopPoint()
    {
        //if bus reach at target enable lady to reach at bus
        NpcMom.GetComponent<MoveAtPath>().enableMove = true;

        if (isMomInBus)
        {
            Invoke("EnableBusMove", 3);
            // The mom is parented to this manager rather than the bus, so she stays put when the
            // bus starts moving 3 seconds later.
            NpcMom.transform.SetParent(transform);
            lookatCam.enabled = true;
        }
    }

    public void NPCReachAtTarget()
    {
        if (!isMomInBus)
        {
            FindObjectOfType<BusController>().enableMove = true;
            // Parenting the mom to the bus makes her travel with it once enableMove starts it.
            NpcMom.transform.SetParent(bus.transform);

            lookatCam.enabled = false;
            Invoke("TaskComplete", 3f);
        }
        else
        {
            if (showDialog)
            {
                dialogStartPosition = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition;
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "How can I get driving licence?");


                // Timeline: the question shows at 0, is hidden at 3, the officer line shows at
                // 3.5, and the dialog is hidden again and TaskComplete runs at 6.5 seconds.
                Invoke("HideDialog", 3);
                Invoke("OfficerReplay", 3.5f);
            }
            Invoke("TaskComplete", 6.5f);
        }
    }

    void OfficerReplay()
    {
        // Shifts the box 200 units along this manager's right direction so the reply appears apart
        // from the question; HideDialog restores the saved position.
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition = 
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition + transform.right * 200f;


        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You need to prove your driving skills.");


        Invoke("HideDialog", 3);
    }

    void HideDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition = dialogStartPosition;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
