/*
 * Runs a timed snow-shovelling task in which the countdown starts on the first shovel stroke and
 * each stroke refreshes a fill bar from the cleaning tool's progress. Awake converts TaskTime from
 * minutes to seconds, and OnEnable subscribes to the shovel and pick events and draws the starting
 * time. Picking up the shovel places the character and drives its IK in timed stages. A full bar
 * sets isWin, which stops the countdown and ends the task as won after two seconds; reaching zero
 * first turns on snowfall and ends it as lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3Manager : MonoBehaviour {
	CleanerTool[] tools;
	public Texture2D texture;
	public float TaskTime = 2f;
	private float currentTime;
	private Image bar, timer;
	public GameObject snowfall;
	public CleanerTool cleanTool;
	private bool isWin;
	public GameObject Decoration_hanging;

	public Transform shovelPickPosition, handTarget;

	public Text TimerText;

	public Transform hand_LTargetInPlayer;
	void Awake () {
		// TaskTime is in minutes, so the default of 2 gives a 120-second countdown.
		currentTime = 60f * TaskTime;
		DoorMesh[] a = FindObjectsOfType<DoorMesh>();
		for(int i = 0 ; i < a.Length; i++){
			// Only the first child of a door whose Name is "GarageDoor" loses its tag.
			if(a[i].Name == "GarageDoor"){
				a[i].transform.GetChild(0).tag = "Untagged";
			}
		}
		
	}
	private bool isTimerStarted ;
	void OnEnable(){
		CleanSnow.onEndShovel += CleanSnow_onEndShovel;
		HandPosition.onPickItem += HandPosition_onPickItem;
		SingletonForScripts<References>.Instance.DigitalClockSprite.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(42f, -76f);
		TimerText = SingletonForScripts<References>.Instance.Timer_Text;
		UpdateTimer ();
	}

	void UpdateTimer(){
		// Splits the seconds left into whole minutes and seconds, e.g. 125 gives 2 and 5, which
		// the padding below shows as "02:05".
		int minutes = (int)currentTime / 60;
		int seconds = (int)currentTime % 60;

		string minutesString = minutes + ""; 
		string  secondsString = seconds + ""; 
		if (minutesString.Length <= 1){ 
			minutesString = "0" + minutes; 		
		}

		// We do the exact same thing for the seconds text object.
		if (secondsString.Length <= 1){ 
			secondsString = "0" + seconds; 
		}

		// Update the timer count text.
		TimerText.text = minutesString+":"+secondsString;
	}

	

	void OnDisable(){
		CleanSnow.onEndShovel -= CleanSnow_onEndShovel;
		HandPosition.onPickItem -= HandPosition_onPickItem;
	}

	
	void HandPosition_onPickItem (string _name)
	{
		switch(_name){
		// Snaps the character to shovelPickPosition and aims its IK at handTarget for 0.25 s, then
		// turns it off. At 0.45 s it turns IK back on with the shovel's hand targets.
		case "Shovel":	CharacterIK ik = FindObjectOfType<CharacterIK>();
			ik.transform.root.CopyTransform(shovelPickPosition);
			ik.Hand_Target_R = handTarget;
			ik.LevelNo = 3;
			ik.isActiveIK = true;
			Invoke("DeActiveIK",0.25f);
			Invoke ("ActicveShoverIK" , 0.45f);
			break;
		default:
			break;
		}
	}
	void DeActiveIK(){
		CharacterIK ik = FindObjectOfType<CharacterIK>();
		ik.isActiveIK = false;
	}
	void ActicveShoverIK(){
		CharacterIK ik = FindObjectOfType<CharacterIK>();
		ik.isActiveIK = true;
		// The weight restarts at 0 with a target of 0.85.
		ik.weight = 0;
		ik.FollowRotation = true;
		ik.targetWieght = 0.85f;
		ik.Hand_Target_R = ik.transform.FindChild("ShoweRightHandIK");
		ik.Hand_Target_L = hand_LTargetInPlayer;
	

	}
	void Start () {
		GameObject glass = GameObject.Find("MainDoorOut");
		Decoration_hanging.transform.SetParent(glass.transform);
		isWin = false;
		
		timer = SingletonForScripts<References>.Instance.TimerImage;

		tools = FindObjectsOfType<CleanerTool>();

		GameObject g = GameObject.Find("Outer Floor");
		g.GetComponent<Renderer>().material.mainTexture = texture;
	}

	void CleanSnow_onEndShovel ()
	{
		// The countdown starts on the first shovel stroke rather than on load. The flag stops a
		// second repeating invoke from stacking and doubling the tick rate.
		if(!isTimerStarted){
			InvokeRepeating("TimerCount",1,1);
			isTimerStarted = true;
		}
		if(bar == null){
			bar = GameObject.Find("FillBarFlies").GetComponent<Image>();
		}
		// The tool's progress is doubled, so the bar is full at half progress; for example, 0.3
		// gives a fill of 0.6.
		bar.fillAmount = cleanTool.percentageDone * 2;
		if(bar.fillAmount >= 1){
			isWin = true;
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton , false);
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
			GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat( "motion" , 0);
			Invoke("EndTaskWon" , 2);
		}
	}
	
	void TimerCount(){
		// After a win, the next tick cancels the repeat without counting down.
		if(!isWin){
			if(timer) timer = SingletonForScripts<References>.Instance.TimerImage;;
			currentTime --;
			UpdateTimer();
			// On time-out the player is locked, the ticking stops and the loss is reported two
			// seconds later.
			if(currentTime <= 0){
				snowfall.SetActive(true);
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
				CancelInvoke("TimerCount");
				Invoke("EndTaskLost" , 2);
			}
		}else{
			CancelInvoke("TimerCount");
		}
	}

	void EndTaskWon(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}
	void EndTaskLost(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(false);
	}
}
