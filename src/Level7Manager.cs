/*
 * Runs a window-cleaning minigame and the car drive that follows. A BoilWater drop starts the
 * minigame three seconds later, swapping the main camera and UI for WindowCleanCamera and CleanUI.
 * The CleanerTool events make the selected tool follow the mouse and, when the task ends, swap the
 * views back after two seconds. Success stores canOpenDoor, which EnableCarDrive uses once to
 * finish the quest, hide the player and move the car each frame; failure ends the task as lost
 * after three seconds.
 */
using UnityEngine;
using System.Collections;

public class Level7Manager : MonoBehaviour {

	public GameObject throwWaterGlow;


	public GameObject Door, WindowCleanCamera, CleanUI;
	public Transform carMove, car, JugHandPos;
	private GameObject DefaultUI;

	public CleanerTool paintingScript;
	public GameObject[] toolObjects;
	private GameObject selectedTool;
	private Vector3 startPosition;

	private Camera MainCam;
	private bool driveCar;
	private bool canOpenDoor;

	public GameObject EndDad;
	public Transform DropPosition;

	void Start () {
		MainCam = Camera.main;
		DisableGarageDoorOpener();
	}
	void OnEnable(){
		selectedTool = toolObjects[0];
		startPosition = Vector3.zero;
		CleanerTool.onStartCleaning += OnStartCleaning;
		CleanerTool.onTaskComplete += PaintingScript_onTaskComplete;
		BoilWater.OnDropped += StartWindowCleaning;
	}
	void OnDisable(){
		CleanerTool.onStartCleaning -= OnStartCleaning;
		CleanerTool.onTaskComplete -= PaintingScript_onTaskComplete;
		BoilWater.OnDropped -= StartWindowCleaning;
	}
	void DisableGarageDoorOpener(){
		GameObject g = GameObject.Find("DoorOpenerGarage");
		g.GetComponent<Collider>().enabled = false;
	}
	void PaintingScript_onTaskComplete (bool isComplete)
	{

		// Stops the follow coroutine before snapping the tool back, so it cannot move the tool
		// again.
		StopAllCoroutines();
		ResetTool();
		Invoke ("OnWindowCleanDone" , 2f);
		canOpenDoor = isComplete;
		if(!isComplete){
			Invoke ("EndLost" , 3f);
		}
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
	}

	[ContextMenu("Start Window task")]
	public void StartWindowCleaning(){
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelNo:" + (Constants.selectedLevel + 1) + ":CleanStarted");
		Invoke("StartMiniGame",3f);
	}

	void StartMiniGame(){
		GetComponent<LevelTargets>().DisableTarget();
		MainCam.enabled = false;
		paintingScript.enabled = true;
		// DefaultUI is found here while it is still active, because the next lines hide it.
		// OnWindowCleanDone depends on this having run first.
		DefaultUI = GameObject.Find("UI");
		CleanUI.SetActive(true);
		DefaultUI.SetActive(false);
		WindowCleanCamera.SetActive(true);
	}


	[ContextMenu("end Window task")]
	void OnWindowCleanDone(){
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelNo:" + (Constants.selectedLevel + 1) + ":CleanDone");
		GetComponent<LevelTargets>().EnableTarget();
		MainCam.enabled = true;
		paintingScript.enabled = false;
		CleanUI.SetActive(false);
		DefaultUI.SetActive(true);
		WindowCleanCamera.SetActive(false);
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk,true);
	}

	public void OnStartCleaning(){
		StartCoroutine("FollowCursor");
	}

	

	public void OnSelectToolDown(int index){
		// Index 0 selects the scraper and any other index selects the towel. The same index also
		// picks the toolObjects entry.
		if(index == 0){
			paintingScript.type = CleanerTool.ToolType.Scraper;
		}else{
			paintingScript.type = CleanerTool.ToolType.Towel;
		}
		selectedTool = toolObjects[index];
		StartCoroutine("FollowCursor");
	}

	/// <summary>
	/// Moves the tool for one frame, then starts a fresh copy while the left button is held; on
	/// release it snaps the tool back to its start.
	/// </summary>
	IEnumerator FollowCursor(){
		if(selectedTool != null){
			Vector3 position = Input.mousePosition;
			// Places the tool at the raw screen-space mouse coordinates.
			selectedTool.transform.position = position;
			yield return null;
			if(Input.GetMouseButton(0)){
				StartCoroutine(FollowCursor());
			}else{
				ResetTool();
			}
		}
		yield return null;
	}

	void ResetTool(){
		selectedTool.transform.GetComponent<RectTransform>().anchoredPosition  = startPosition;
	}

	public void EnableCarDrive(){
		// canOpenDoor is cleared on use, so the drive can start only once per successful cleaning.
		if(canOpenDoor){
			canOpenDoor = false;
			EndDad.SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
			FindObjectOfType<QuestSystem>().TaskComplete(true);
			GameObject.FindGameObjectWithTag("Player").SetActive(false);
			driveCar = true;
		}else{
			
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Clean snow from screen first... ");
			Invoke ("deleteDialog" , 2);
		}
	}

	void Update(){
		if(driveCar){
			// The car moves 0.1 units per frame, so its speed depends on the frame rate.
			car.position = Vector3.MoveTowards(car.position , carMove.position, 0.1f);
		}
	}

	void EndLost(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(false);
	}
	void deleteDialog(){
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false , "Add water in pan. ");
	}
}
