/*
 * Each neighbour picks one of three wanted items at random on start. When the use button is
 * clicked, it either asks for that item or judges whatever the InteractionManager currently holds.
 * gotItem records the outcome: 0 means not served yet, 1 the right item and -1 a wrong one. Once
 * every entry in neighbours has a nonzero gotItem, the player is kept busy for three seconds
 * before the quest is reported won or lost. A served neighbour deactivates itself once the player
 * is more than 20 units away.
 */
using UnityEngine;

public class NeighbourTasks : MonoBehaviour
{

	string[] items = new string[] {"Bulb","Food","Drinks"};
	int itemRequired;

	public int gotItem;

	public NeighbourTasks[] neighbours;
	void Start ()
	{
		gotItem = 0;
		// Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
		itemRequired = Random.Range (0, items.Length);
		print (gameObject.name + " wants " + items [itemRequired]);
	}
	
	void Update ()
	{
		if (gotItem != 0)
			if (Vector3.Distance (GameObject.FindGameObjectWithTag ("Player").transform.position, transform.position) > 20f)
				gameObject.SetActive (false);

	}

	public void ToUseClicked ()
	{
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);

		if (FindObjectOfType<InteractionManager> ().ToPickUp == null) {
			SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Sir can you please get me " + items [itemRequired]);
			Invoke ("deleteDialog", 3);
		} else {
			gameObject.tag = "Untagged";
			// The match is a substring test on the held object's name, not an exact comparison.
			if (FindObjectOfType<InteractionManager> ().ToPickUp.name.Contains (items [itemRequired])) {
				gotItem = 1;
				SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Thanks a lot Sir...");
				Invoke ("deleteDialog", 3);
			} else {
				gotItem = -1;
				SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "This is not what I require, but thanks anyway.  :( ");
				Invoke ("deleteDialog", 3);
			}
			FindObjectOfType<Level8Manager> ().resetItemPosition ();
			int val = 0;
			bool won = true;

			for (int i = 0; i < neighbours.Length; i++) {
				if (neighbours [i].gotItem != 0) {
					val++;
					if (won == true) {
						// won turns false at the first neighbour holding -1 and stays false.
						// Neighbours still at 0 leave val short of the array length, so nothing
						// ends. Example: values 1, -1, 1 give val 3 and won false, which leads to
						// EndTaskLost.
						won = (neighbours [i].gotItem == 1);
					}
				}
			}
			if (val == neighbours.Length) {
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = true;	
				if (won) {
					Invoke ("EndTaskWon", 3f);
				} else
					Invoke ("EndTaskLost", 3f);
			} 
		}
	}

	void deleteDialog ()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, string.Empty);
	}

	void EndTaskWon ()
	{
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		FindObjectOfType<QuestSystem> ().TaskComplete (true);
	}

	void EndTaskLost ()
	{
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		FindObjectOfType<QuestSystem> ().TaskComplete (false);
	}
}
