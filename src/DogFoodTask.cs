/*
 * PutFood starts the dog's eating animation and shows this bowl's first child. It then detaches
 * and hides the player's held item, clears it, and completes the quest task.
 */
using UnityEngine;

public class DogFoodTask : MonoBehaviour {

    public GameObject dog;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PutFood()
    {
        dog.GetComponent<Animator>().SetBool("dogEat", true);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // ToPickUp must be set when PutFood runs, because it is read three times before being
        // cleared.
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.SetParent(null);
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp = null;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
