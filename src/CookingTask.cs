/*
 * Stove task in two steps. PanPlaced swaps the drop collider for the cook collider.
 * UseCookingStove, which works once per placed pan, plays the stove sound, shows fire at one
 * second and smoke at two, and poses and locks the player. It finishes after five seconds.
 */
using UnityEngine;

public class CookingTask : MonoBehaviour
{
    public Collider Drop;
    public Collider Cook;
    public bool placePan;
    public bool UseStove;
    public GameObject fire;
    public Transform finalposition;
    public GameObject Smoke;

    public void UseCookingStove()
    {
        if(placePan && !UseStove)
        {
            // The stove sound plays only when UserPrefs.isSound is on.
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Play();
            Invoke("startFire", 1);
            Invoke("startSmoke", 2);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            // UseStove blocks repeat calls while the five-second sequence runs.
            UseStove = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            Invoke("CompleteTask", 5f);
        }
    }

    public void PanPlaced()
    {
        placePan = true;
        Cook.enabled = true;
        Drop.enabled = false;
    }

    void startFire()
    {
        fire.SetActive(true);
    }

    void startSmoke()
    {
        Smoke.SetActive(true);
    }

    void CompleteTask()
    {
        // On level 18, finishing hands off to PlaceBreakfastOnTable and leaves the player busy;
        // otherwise the player is freed and the quest task completes.
        if(Constants.selectedLevel == 18)
        {
            FindObjectOfType<PlaceBreakfastOnTable>().StartBehavior();
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }

    void End()
    {

    }
}
