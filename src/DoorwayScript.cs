/*
 * Store doorway that counts the player's passes and lets them leave only when shoppingDone is set.
 * Each of the first two entries raises doorHit, and passedDoor blocks further counting until Reset
 * clears it thirty seconds later.
 */
using UnityEngine;

public class DoorwayScript : MonoBehaviour
{
    public int doorHit;
    bool passedDoor;
    // Use this for initialization
    public bool shoppingDone;
    void Start()
    {
        doorHit = 0;
        passedDoor = false;
        shoppingDone = false;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (doorHit < 2)
            {
                // Example: the first entry makes doorHit 1, re-entering within thirty seconds is
                // ignored, and the first entry after Reset makes it 2.
                if (!passedDoor)
                {
                    passedDoor = true;
                    doorHit++;
                    Invoke("Reset", 30);
                }
            }
            else if (doorHit == 2 && shoppingDone)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GetComponent<BoxCollider>().enabled = false;
                Invoke("EndTask", 2f);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.");
                Invoke("ShowHide", 2);
            }
        }
    }
    void ShowHide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "You have either not bought all items or forgot to pay the bill.\nComplete the Task.");
    }
    public void Reset()
    {
        passedDoor = false;
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // Also clears the BasketPicked animation flag, so the player no longer holds the basket.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("BasketPicked", false);
    }
}
