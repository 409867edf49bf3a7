/*
 * Runs the task of asking three family members what to buy. Each frame, `Update` measures the
 * player's distance to the man, then the boy, then the girl. The first one within `HitDist` is
 * handled in that frame. Each member counts once because of their visit flag. Their request shows
 * for two seconds. When `asked` reaches 3, the level is marked finished and `EndTask` runs two
 * seconds later.
 */
using UnityEngine;

public class AskForGroceryTask : MonoBehaviour
{
    private int asked;

    private bool levelFinish, manVisit, boyVisit, girlVisit;

    public GameObject Mom, Man, boy, girl;
    public float HitDist;

    // Use this for initialization
    private void Start()
    {
        // The player found by tag replaces any `Mom` set in the inspector.
        Mom = GameObject.FindWithTag("Player");
        asked = 0;
        levelFinish = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!levelFinish)
        {
            if (asked < 3)
            {


                // This is an else-if chain, so when two members are both in range only the first
                // in order is checked that frame. The other is picked up on a later frame.
                if (Vector3.Distance(Mom.transform.position, Man.transform.position) < HitDist)
                {
                    if (!manVisit)
                    {
                        manVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bring steak, but do take care of budget...");
                        Invoke("HideShow", 2f);

                    }
                }
                else if (Vector3.Distance(Mom.transform.position, boy.transform.position) < HitDist)
                {
                    if (!boyVisit)
                    {
                        boyVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I want Nutella... <3");
                        Invoke("HideShow", 2f);
                    }
                }
                else if (Vector3.Distance(Mom.transform.position, girl.transform.position) < HitDist)
                {
                    if (!girlVisit)
                    {
                        girlVisit = true;
                        asked++;
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Please bring chocolates and candies... :P");
                        Invoke("HideShow", 2f);
                    }
                }
            }
            else if (asked == 3)
            {
                levelFinish = true;
                Invoke("EndTask", 2f);
            }
        }
    }

    /// <summary>
    /// This clears only the man's flag. The boy and girl flags and `asked` are left unchanged.
    /// </summary>
    private void Reset()
    {
        manVisit = false;
    }

    /// <summary>
    /// Every request dialog is closed through this one method, and it passes the steak text in all
    /// cases.
    /// </summary>
    private void HideShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bring steak, but do take care of budget...");
    }

    /// <summary>
    /// Ends the task: it advances the objective, completes the quest, then frees the player that
    /// other tasks lock through `isBusy`.
    /// </summary>
    private void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;

    }
}
