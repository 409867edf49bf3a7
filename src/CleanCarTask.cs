/*
 * Car wash task that runs when the player holds a sponge: the player is posed at finalposition,
 * locked and animated, and the sponge's first child is shown. Six seconds later CompleteTask hides
 * that child, swaps the car to CleanMaterial, frees the player and completes the objective.
 */
using UnityEngine;

public class CleanCarTask : MonoBehaviour
{
    public GameObject Car;
    public Material CleanMaterial;
    public bool isCleanNow;
    public bool isSpongeInHand;
    public Transform finalposition;
    public void CleanCar()
    {
        // With empty hands the player only sees a hint, which Hide removes after three seconds.
        if (GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp == null)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Use Sponge to clean");
            Invoke("Hide", 3);
            return;
        }
        // isCleanNow lets the wash start only once, and the held item's name must contain Sponge.
        if (!isCleanNow && GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains("Sponge"))
        {
            isCleanNow = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("carwash");
            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            // CompleteTask reads ToPickUp again, so the sponge must still be the held item when
            // the six seconds end.
            Invoke("CompleteTask", 6f);
        }
    }

    void Hide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Use Sponge to clean");
    }

    public void CompleteTask()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Car.GetComponent<MeshRenderer>().material = CleanMaterial;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
