/*
 * Checks the ingredients added to a pan and grades the cooking by how long the stove stays on.
 * Soup mode wants water, then chicken, then egg; chocolate mode wants three bowls in any order.
 * When all are in, the pan's collider is turned off and the cook object is shown. Turning the
 * stove on starts a one-second timer that fills TimerImage by 0.01667 per tick, so about 60 ticks
 * fill it. Turning the stove off reads the fill into cookedStatus.
 */
using UnityEngine;

public class MakeFoodTask : MonoBehaviour {

	public bool cookChocolate ;
	public bool isChoco ,isSugar ,isSalt ;
	public GameObject water;
	public BoxCollider chicken, egg;
	public GameObject cook;
	public GameObject Table, flameSmoke, soupBowl;
	public GameObject chickenGlow ,eggGlow ;
	public int cookedStatus;
	private bool show;
	private bool isWater, isEgg, isChicken ;
	private bool stoveOn;

	void Awake () {
	}

	public void addItemsInPan(string item){
		if(!cookChocolate){
			if(item == "Egg"){
				// Each flag is set before the order check, so a wrong-order ingredient still
				// counts as added.
				isEgg = true;
				// Warns and returns when the egg arrives before both water and chicken are in.
				if(!isWater || !isChicken){ SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Not a good combination..!!! Add water, then minced chicken. "); Invoke ("deleteDialog" , 2); return;}
			}
			else if(item == "ChickenBowl"){
				egg.enabled = true; eggGlow.SetActive(true);
				isChicken = true;	
				if(!isWater || isEgg){ SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Not a good combination..!!! Add water, then minced chicken. "); Invoke ("deleteDialog" , 2); return;}
			}
			else if(item == "WaterBottle"){
				// Water unlocks the chicken, and the chicken unlocks the egg.
				chicken.enabled = true; chickenGlow.SetActive(true);
				SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
				isWater = true;
				if(isEgg || isChicken){ SingletonForScripts<TutorialManager>.Instance.DialogBox(true , "Not a good combination..!!! Add water, then minced chicken. "); Invoke ("deleteDialog" , 2); return;}
			}

			// This is reached only when the current item did not warn. If the egg goes in early,
			// the later water and chicken calls both warn and return, so cooking never starts from
			// that order.
			if(isWater && isChicken && isEgg){
				GetComponent<BoxCollider>().enabled = false;
				cook.SetActive(true);
			}
		}else{
			if(item == "chcoco_powderBowl") isChoco = true;
			else if(item == "saltBowl") isSalt = true;
			else if(item == "sugarBowl") isSugar = true;

			if(isSugar && isSalt && isChoco){
				GetComponent<BoxCollider>().enabled = false;
				cook.SetActive(true);
			}
		}
	}

	
	public void OnStoveTurnedOnOrOff(){
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		stoveOn = !stoveOn;
		if(cookChocolate){
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.foodTimer,false);
			if(!stoveOn){
				SingletonForScripts<TutorialManager>.Instance.Timer.SetActive(false);
			}
		}else{
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.foodTimer,stoveOn);
		}
		if (stoveOn) {
			flameSmoke.SetActive (true);
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.timer,true);
			SingletonForScripts<References>.Instance.TimerImage.fillAmount = 0;
			// Cancels any pending tick so that toggling the stove cannot run two timer chains.
			CancelInvoke("Timer");
			Invoke("Timer",1f);
			SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GRILL);
		} else {
			flameSmoke.SetActive (false);
			SingeltonBase<SoundManager>.Instance.StopLoopedSound();
			soupBowl.SetActive (true);

			if(cookChocolate){
				GameObject g = GameObject.Find("sidetable");
				g.GetComponent<BoxCollider>().enabled = true;
				g.transform.GetChild(0).gameObject.SetActive(true);
			}
			cook.SetActive(false);
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
			Table.GetComponent<BoxCollider>().enabled = true;
			
			// Grades the fill: between 0.334 and 0.667 gives 0, above 0.667 gives 1 and below
			// 0.334 gives -1. For example, 30 ticks is about 0.5, giving 0. A fill of exactly
			// 0.334 or 0.667 leaves the previous value.
			if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.667f && SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.334f){
				cookedStatus = 0;
			}else if(SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.667f){
				cookedStatus = 1;
			}else if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.334f){
				cookedStatus = -1;
			}
		}
	}
	void Timer(){
		SingletonForScripts<References>.Instance.TimerImage.fillAmount += 0.01667f;
		// The chain stops once the fill reaches 1 or the stove is off.
		if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 1 && stoveOn){
			Invoke("Timer",1f);
		}
	}

	public void deleteDialog(){
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false , "Not a good combination..!!!");
	}
}
