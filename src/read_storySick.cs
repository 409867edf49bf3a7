using UnityEngine;

public class read_storySick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GameObject.Find("UI")){
		GameObject.Find("UI").SetActive(false);
		}
		Invoke ("Endlevel", 4f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Endlevel(){
		// Needs a first_aid object with a child; shows it and completes the task.
		GameObject.Find("first_aid").transform.GetChild (0).gameObject.SetActive (true);
		FindObjectOfType<QuestSystem> ().TaskComplete (true);
	}
}
