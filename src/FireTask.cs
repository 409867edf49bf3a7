/*
 * Runs the fire-extinguishing task, and Start opens the sliding door. RemoveFire works once: it
 * puts the player at finalposition, shows the first child of the held item, plays the fire
 * animation and marks the player busy. Six seconds later Unfire advances the objective and hides
 * the fire and that child. Three seconds after that, EndTask frees the player and completes the
 * quest task.
 */
using UnityEngine;

public class FireTask : MonoBehaviour
{
    public Transform finalposition;
    public GameObject slidingDoor;
    public GameObject fire;
    bool isFireRemoved;

    void Start()
    {
        slidingDoor.GetComponent<OpenBehaviour>().open = true;
    }

    public void RemoveFire()
    {
        if (!isFireRemoved)
        {
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("fire");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

            isFireRemoved = true;
            Invoke("Unfire", 6f);
        }
    }

    void Unfire()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        fire.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        Invoke("EndTask", 3f);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
