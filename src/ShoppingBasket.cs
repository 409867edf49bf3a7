/*
 * Counts items dropped into the basket and flashes a good or bad remark for 2 s; after the tenth
 * item it advances the objective, frees the basket from the hand and opens the counter.
 */
using UnityEngine;

public class ShoppingBasket : MonoBehaviour
{

	private int itemsCount;
	public GameObject counter, Items;

	void Start ()
	{
		itemsCount = 0;
	}

	public void OnItemPlaced (GameObject item)
	{
		itemsCount++;
		if (item.name.Contains ("Good")) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Good item purchased..  :D");
			Invoke ("HideShow", 2F);
		} else if (item.name.Contains ("Bad")) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Bad choice!!  Item not required..  :(");
			Invoke ("HideShow", 2F);
		}
		// Every placed item counts, good, bad or neither, and only the tenth triggers this because
		// the test is for equality.
		if (itemsCount == 10) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "All items purchased...  Now go back to the Counter...");
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			Invoke ("HideShow", 2F);
			GameObject.FindGameObjectWithTag ("Player").GetComponent<HandPosition> ().basketInHand = false;
			counter.GetComponent<BoxCollider> ().enabled = true;
		}
	}

	void HideShow ()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "Bad choice!!  Item not required..  :(");
	}
}
