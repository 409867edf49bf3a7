/*
 * Handles handing the school bag and the water bottle to the child. Each GiveLunch call checks the
 * item the player holds. The school bag is parented to bagPosition and unlocks the bottle's
 * collider and the glow; until the bag is placed, every other item is ignored. The bottle is then
 * parented into the bag, after which the child thanks the player and NPCFollow starts. Each
 * placement advances the objective and releases the player's grab.
 */
using UnityEngine;

public class GiveLunchToChildren : MonoBehaviour
{
    public GameObject bag;
    public GameObject bagPosition;
    public GameObject lunchBox;
    public GameObject waterBottle;
    InteractionManager interactionManager;
    GameObject player;
    public GameObject glow;

    bool lunchBoxCheck, waterBottleCheck, schoolBagCheck;

    // Use this for initialization
    void Start()
    {
        interactionManager = GameObject.FindWithTag("Player").GetComponent<InteractionManager>();
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GiveLunch()
    {
        if (player.GetComponent<InteractionManager>().ToPickUp.name == "SchoolBag")
        {
            player.GetComponent<Animator>().SetBool("holdBag", false);
            FindObjectOfType<ArrowsController>().ActivateNextArrows();
            bag.transform.SetParent(bagPosition.transform);
            bag.transform.localPosition = Vector3.zero;
            bag.transform.localEulerAngles = Vector3.zero;
            schoolBagCheck = true;
            player.GetComponent<HandPosition>().Grabed = false;
            waterBottle.GetComponent<BoxCollider>().enabled = true;
            glow.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else if (!schoolBagCheck)
            return;

        if (player.GetComponent<InteractionManager>().ToPickUp.name == "LunchBox")
        {

        }
        else if (player.GetComponent<InteractionManager>().ToPickUp.name == "WaterBottle")
        {
            waterBottle.GetComponent<BoxCollider>().enabled = false;
            waterBottle.transform.SetParent(bag.transform);
            waterBottle.transform.localPosition = Vector3.zero;
            waterBottle.transform.localEulerAngles = Vector3.zero;
            waterBottleCheck = true;
            player.GetComponent<HandPosition>().Grabed = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        // Once the bag is placed, the pickup button is hidden after every call, whichever item
        // matched.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        if (waterBottleCheck)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks Mom!\nYou are the best.");
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3f));
            // Disabling this collider ends the interaction, and the coroutine hides the thanks
            // dialog after 3 seconds.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            FindObjectOfType<ArrowsController>().ActivateNextArrows();
            EndTask();
        }
    }
    void EndTask()
    {
        FindObjectOfType<NPCFollow>().StartBehavior();
    }
}
