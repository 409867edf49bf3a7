/*
 * Runs the start of a level: level 0 activates the first cut-scene object, levels 1 to 24 go
 * straight to the loading screen, and any other level does nothing here. The public methods fade
 * out, type the story text, skip, or load scenes through GameManager's loading screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class CutSceneManager : MonoBehaviour {

	public Animator CutSceneLayer;
	public GameObject[] CutScene;
	public GameObject StoryLinePaper;
	public Text StoryLineTxt;
	public Text TheENd;
	public Button SkipBtn;
	
	public void Start()
    {
        // WaitForSeconds uses scaled time, so with a time scale of 0 the TypeWriter coroutine
        // would never advance.
        Time.timeScale = 1;
		StoryLinePaper.SetActive(false);
		PlayCutScene();
    }

    public void FadeOut()
    {
        // Integer division groups levels into stages of three; for example, level 7 logs
        // GamePlay:Stage:2.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Stage:" + (Constants.selectedLevel)/3);
        CutSceneLayer.SetTrigger("fadeOut");
    }

    public void LoadNextLevel()
    {
        // Always requests the loading screen with 2, whatever the current level.
        SingeltonBase<GameManager>.Instance.LoadLoadingScreen(2);
    }

    public void LoadMainMenu()
    {
        SingeltonBase<GameManager>.Instance.LoadLoadingScreen(GameManager.MainMenuScene);
    }
	
	public void LoadStoryText()
	{
		StoryLinePaper.SetActive(true);
		StartCoroutine(TypeWriter(Constants.StoryLine[0]));
	}
	
	void PlayCutScene()
	{
		// Only case 0 shows a cut scene; values outside 0 to 24 match no case, so nothing loads.
		switch(Constants.selectedLevel)
		{
			case 0 : CutScene[0].SetActive(true);
				     break;
					 
			case 1 : { LoadNextLevel();
				     }break;
					 
			case 2 : {  LoadNextLevel(); }break;
			
			case 3 : {  LoadNextLevel(); }break;
			
			case 4 : {      LoadNextLevel(); }break;
			
			case 5 : {  LoadNextLevel(); }break;
					
			case 6 : {  LoadNextLevel(); }break;
					
			case 7 : {  LoadNextLevel(); }break;
					
			case 8 : {       LoadNextLevel(); }break;
			
			case 9 : {  LoadNextLevel();
					}break;
					
			case 10 : {  LoadNextLevel();
					}break;
					
			case 11 : {  LoadNextLevel();
					 }break;
					 
			case 12 : {  LoadNextLevel();
					  }break;
					 
			case 13 : {  LoadNextLevel();
					   } break;
					 
			case 14 : {  LoadNextLevel();
					  }break;
					 
			case 15 : {   LoadNextLevel(); }break;
					 
			case 16 : {  LoadNextLevel();
					  } break;
						  
			case 17 : {  LoadNextLevel();
					  }break;
						  
			case 18 : {  LoadNextLevel();
					  } break;
						  
			case 19 : {  LoadNextLevel();
					  }break;
						  
			case 20 :  {  LoadNextLevel(); }break;
					  
					  
			case 21 : {  LoadNextLevel();
					  }break;
						  
			case 22 : {  LoadNextLevel();
					  }break;
						  
			case 23 : {  LoadNextLevel();
					  }break;
						  
			case 24 : { LoadNextLevel(); }break;
					  
			
		}
	}

	void showTheEnd()
	{
		TheENd.gameObject.SetActive(true);
	}
	
	
	IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string stl = string.Empty;

        // Adds one character every 0.065 seconds, so a 100-character story takes 6.5 seconds, then
        // waits 2 more seconds before ending.
        while (index < stringlevelText.Length)
        {
            stl += stringlevelText[index++];
            StoryLineTxt.text = stl;
            yield return new WaitForSeconds(0.065f);
        }
        yield return new WaitForSeconds(2.0f);
    }

	public void Skip()
	{
		// Disabled first so a second click cannot start another load.
		SkipBtn.interactable= false;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        LoadNextLevel();
	}
	
	public void Continue()
	{
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
	}
}
