/*
 * Runs a snowman-building sequence followed by a drag-and-drop minigame. The first OnSnowmanMaking
 * call locks the player at boyPos, points the camera at SnowCam and leaves only the OK button.
 * Later calls grow the body ball until the first OK press fixes it in place, then grow the head.
 * The second OK press places the head, restores the camera and controls, and half a second later
 * swaps the balls for snow1, snow2 and the minigame. Update polls the minigame and completes the
 * task two seconds after every UIItems entry is placed.
 */
using UnityEngine;

public class Level6Manager : MonoBehaviour {

	public Transform SnowCam,boyPos;
	public GameObject snowball,snowmanPos,snowPos,minigame,snow1,snow2;
	private GameObject body,head;
	private bool makinghead,init;
	public ParticleSystem correct; 

	public TouchDragListener[] UIItems;

	/// <summary>
	/// Polls only while the minigame is active. An empty UIItems array counts as all placed.
	/// </summary>
	void Update(){
		if(minigame.activeInHierarchy){
			bool allPlaced = true;
			for(int i=0 ; i < UIItems.Length ; i++){
				if(!UIItems[i].placed){
					allPlaced = false;
					break;
				}
			}
			if(allPlaced){
				minigame.SetActive(false);
				Invoke("End",2f);
			}
		}
	}

	public void StartMakingSnowball(){
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		GetComponent<LevelTargets>().DisableTarget();
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk,false);
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run,false);
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.JoyStyick,false);
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok ,true);
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
		GameObject.FindWithTag("Player").transform.position = boyPos.position;
		GameObject.FindWithTag("Player").transform.localEulerAngles = boyPos.localEulerAngles;
		GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("MakeSnowman" , true);

		FindObjectOfType<SmoothFollow>().target = SnowCam;
		FindObjectOfType<SmoothFollow>().distance = 0;
		FindObjectOfType<SmoothFollow>().height = 0;

		SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, true);
		SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, true);
		// The use button comes back after one second with snowmanPos as the thing to use.
		Invoke("ShowUseButton",1f);
	}
	
	void ShowUseButton(){
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,true);
		FindObjectOfType<InteractionManager>().ToUse = snowmanPos;
	}

	bool snowCollectSound;
	public void OnSnowmanMaking(){
		if(!init){
			init = true;
			StartMakingSnowball();
		}else if(init){
			// Gates the sound so that it plays at most once per 2.6 seconds, however often this is
			// called.
			if(!snowCollectSound){
				snowCollectSound = true;
				Invoke("resetSound",2.6f);
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWMAN);
			}
			
			if(!makinghead){
				if(!body){
					body = Instantiate(snowball) as GameObject;
					body.transform.parent = snowPos.transform;
					body.transform.localPosition = Vector3.zero;
					body.transform.localEulerAngles = Vector3.zero;
				}else if(body.transform.localScale.x >=  10f){
					return;
				}
				body.transform.localScale += new Vector3(0.2f,0.2f,0.2f);
				body.transform.localPosition += new Vector3(0f,0.01f,0.01f);
			}else if(makinghead){
				if(!head){
					head = Instantiate(snowball) as GameObject;
					head.transform.parent = snowPos.transform;
					head.transform.localPosition = Vector3.zero;
					head.transform.localEulerAngles = Vector3.zero;
				}else if(head.transform.localScale.x >= 6f){
					return;
				}
				head.transform.localScale += new Vector3(0.1f,0.1f,0.1f);
				head.transform.localPosition += new Vector3(0f,0.005f,0.005f);
			}
		}
	}

	void resetSound(){
		snowCollectSound = false;
	}

	public void OnOkButtonPressed(){
		// With no body yet, the press does nothing and the stage stays on the body.
		if(!makinghead){
			if(body){
				body.transform.parent = snowmanPos.transform;
				// The lift is the body's scale divided by 100, e.g. a scale of 10 sits 0.1 above
				// snowmanPos.
				body.transform.localPosition = Vector3.zero  + new Vector3(0f,body.transform.localScale.y/100,0f);
				makinghead = true;
			}
		}else if(head){
			head.transform.parent = snowmanPos.transform;
			// The head height comes from the body's scale divided by 10, e.g. a body of scale 10
			// puts the head 1 unit up, so this step relies on body still existing.
			head.transform.localPosition = Vector3.zero  + new Vector3(0f,body.transform.localScale.y/10,0f);

			FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
			snowmanPos.GetComponent<BoxCollider>().enabled =false;
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok ,false);
			FindObjectOfType<InteractionManager>().ToUse = null;
			GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("MakeSnowman" , false);
			GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat( "motion" , 0);
			Invoke("deleteSnowballs",.5f);

			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, false);
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, false);
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		}
	}

	/// <summary>
	/// Runs half a second after the second OK press, after the camera and animator have been reset.
	/// </summary>
	void deleteSnowballs(){
		Destroy(head);
		Destroy(body);
		snow1.SetActive(true);
		snow2.SetActive(true);
		minigame.SetActive(true);
	}

	void End(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}

}
