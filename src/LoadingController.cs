/*
 * Drives a loading screen: Start sets sound and music through the SoundManager singleton and shows
 * the briefing text for the upcoming level. Each frame, Update copies the GameManager's operation
 * progress into an image's fill amount.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkArtsStudios.ScreenshotCreator.Runtime;
using EZCameraShake;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    public GameObject dis;
    public Text DiscriptionTxt;

    public Image fillamount;
    void Start()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.MuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
            if (Variables.musicType)
            {
                SingeltonBase<SoundManager>.Instance.setGameLevelSounds(global::GameManager.SoundState.GAMEPLAYSOUND);

               
            }
            else
            {
                SingeltonBase<SoundManager>.Instance.setGameLevelSounds(global::GameManager.SoundState.MENUSOUND);

            }
            // Flipping the flag makes the next pass through here pick the other sound state,
            // alternating gameplay and menu sounds.
            Variables.musicType = !Variables.musicType;
        }


        _Debug.LogError("Current Scene Mode: " + SingeltonBase<GameManager>.Instance.GetCurrentGameState());
        _Debug.LogError("Previous Scene Mode: " + SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        _Debug.LogInfo("ConstantSelectedLevel: " + Constants.selectedLevel);
        DiscriptionTxt.text = Constants.MissionBriefing[Constants.newLevelOrder];
      
    }

    void Update()
    {
        // Set every frame, so any time scale set elsewhere is overridden while this screen runs.
        Time.timeScale = 1;
        // Until operation is assigned, the fill stays unchanged.
        if (SingeltonBase<GameManager>.Instance.operation != null)
        {
            fillamount.fillAmount = SingeltonBase<GameManager>.Instance.operation.progress;
        }
    }
}
