/*
 * When the player enters the counter trigger, it shows a farewell and disables the trigger so it
 * fires once. It then advances the objective, marks shopping done on the doorway and hides the
 * dialog 2 seconds later.
 */
using UnityEngine;

public class GroceryCounter : MonoBehaviour
{
    public GameObject doorway;

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Have a good day Ma'am... :) ");
            GetComponent<BoxCollider>().enabled = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            doorway.GetComponent<DoorwayScript>().shoppingDone = true;
            Invoke("HideShow", 2f);
        }

    }

    public void HideShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Have a good day Ma'am... :) ");

    }
}
