/*
 * One meat spot on the grill, linked to two others through drop1 and drop2. MeatDrop works only
 * while the Grill's FindPetFood reports a plate. It marks this spot dropped, disables it, plays
 * the pick animation and places a copy of meat on it.
 */
using UnityEngine;

public class DropMeat : MonoBehaviour {

    public bool dropped;
    public GameObject meat;
    public DropMeat drop1;
    public DropMeat drop2;

    public void MeatDrop()
    {
        if (GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            dropped = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("pickBag");
            // The copy is parented to the spot at its origin and turned 90 degrees about x.
            GameObject pickuppable = Instantiate(meat);
            pickuppable.transform.parent = transform;
            pickuppable.transform.localPosition = new Vector3(0, 0, 0);
            pickuppable.transform.localEulerAngles = new Vector3(90, 0, 0);
            // ResetPlayer and EndTask both run after three seconds, and each frees the player.
            Invoke("ResetPlayer", 3);
            // This spot's dropped is set before the check, so whichever spot is filled last hides
            // the plate and ends the task.
            if (drop1.dropped && drop2.dropped)
            {
                GameObject.Find("PlateBBQ").SetActive(false);
                Invoke("EndTask", 3);
            }
        }
    }

    void ResetPlayer()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    void EndTask()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
