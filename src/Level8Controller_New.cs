/*
 * Handles one neighbour's fetch request, choosing the wanted item from this object's name in
 * Start. Names containing "Level8_NeighboursTask_a" want Drinks, those containing "_b" want Food,
 * and any other name wants a Light Bulb; the last two assign their target after five seconds.
 * Using the neighbour empty-handed shows the request, reveals the item and advances the objective.
 * Using it while holding a matching item clears the hand and completes the task as won after five
 * seconds.
 */
using UnityEngine;

public class Level8Controller_New : MonoBehaviour {

	public bool isFirst;
	public GameObject snow,item;
	private string itemName;

	void Start () 
	{
		GetComponent<LevelTargets>().DisableTarget();
		// Only the first neighbour hides the quest's start text and shows snow for five seconds.
		if(isFirst){
			FindObjectOfType<QuestSystem>().showTaskOnStart =false;
			snow.SetActive(true);
			Invoke("DeleteSnow" , 5);
		}
		if(this.gameObject.name.Contains("Level8_NeighboursTask_a")){
			itemName = "Drinks";
		}else if(this.gameObject.name.Contains("Level8_NeighboursTask_b")){
			itemName = "Food";
			Invoke("TargetAssign" , 5);
		}else{
			itemName = "Light Bulb";
			Invoke("TargetAssign" , 5);
		}
	}
	
	void TargetAssign(){
		GetComponent<LevelTargets>().AssignTarget();
	}

	void DeleteSnow(){
		snow.SetActive(false);
	}

	public void OnNeighbourUsed(){
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
		if(FindObjectOfType<InteractionManager>().ToPickUp == null){
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Sir can you please get me some " + itemName);
			item.SetActive(true);
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
			Invoke ("deleteDialog" , 3);
		}else if(FindObjectOfType<InteractionManager>().ToPickUp.name.Contains(itemName)){
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Thanks a lot Sir...");
			Invoke ("deleteDialog" , 3);
			Invoke ("EndTaskWon" , 5);
			FindObjectOfType<PlayerController>().isBusy = true;
			GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat( "motion" , 0);
			GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("holdBag" , false);
			Destroy(FindObjectOfType<InteractionManager>().ToPickUp);
			FindObjectOfType<InteractionManager>().ToPickUp = null;
			FindObjectOfType<HandPosition>().Grabed = false;
		}
	}

	void deleteDialog(){
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false , "Thanks a lot Sir...");
	}

	void EndTaskWon(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}

	/// <summary>
	/// Restores the level targets that Start disabled.
	/// </summary>
	void OnDisable(){
		GetComponent<LevelTargets>().EnableTarget();
	}
}
