/*
 * Lets a held item be put back where it began. Start records each item's position and rotation,
 * and resetItemPosition detaches the currently held object, re-enables its collider and glow,
 * restores its recorded pose and clears the held state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level8Manager : MonoBehaviour {

	public bool isFirst;
	public GameObject snow;
	public GameObject[] items;
	public  GameObject[] neighbours;
	private Vector3[] ItemsStartPos;
	private Quaternion[] ItemsStartRot;
	private List<int> availableItem = new List<int>();
	private GameObject pickedItem;

	void Start () 
	{
		GetComponent<LevelTargets>().DisableTarget();
		// These arrays are parallel to items by index.
		ItemsStartPos = new Vector3[items.Length];
		ItemsStartRot = new Quaternion[items.Length];
		for(int i = 0 ; i < items.Length ; i++){
			ItemsStartPos[i] = items[i].transform.position;
			ItemsStartRot[i] = items[i].transform.rotation;
		}
		if(isFirst){
			FindObjectOfType<QuestSystem>().showTaskOnStart =false;
			snow.SetActive(true);
			Invoke("DeleteSnow" , 5);
		}
	}

	void DeleteSnow(){
		snow.SetActive(false);
	}

	public void resetItemPosition(){
		InteractionManager im = FindObjectOfType<InteractionManager>();
		im.ToPickUp.transform.parent = null;
		im.ToPickUp.transform.GetComponentInChildren<BoxCollider>().enabled = true;
		Transform[] objs = im.ToPickUp.transform.GetComponentsInChildren<Transform>(true);
		for(int i = 0 ; i < objs.Length ; i++){
			// Only the first descendant whose name contains "glow" is turned back on.
			if(objs[i].name.Contains("glow")){
				objs[i].gameObject.SetActive(true);
				break;
			}
		}
		// An object that is not in items stays wherever it was detached.
		for(int i = 0 ; i < items.Length ; i++){
			if(items[i] == im.ToPickUp){
				im.ToPickUp.transform.position = ItemsStartPos[i];
				im.ToPickUp.transform.rotation = ItemsStartRot[i];
			}
		}
		im.ToPickUp = null;
		FindObjectOfType<HandPosition>().Grabed = false;
	}
}
