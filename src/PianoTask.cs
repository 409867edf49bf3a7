using UnityEngine;

/// <summary>
/// Using the piano holds the player at it and plays its music until InteractionManager.StopMusic
/// ends the play and the task. A PlayPiano is also a PianoTask, so the use and stop calls reach it
/// under both names; playing lets each step run once.
/// </summary>
public class PianoTask : MonoBehaviour
{
    bool playing;

    public void PlayPiano()
    {
        if (!playing)
        {
            playing = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Play();
        }
    }

    public void EndPianoPlay()
    {
        if (playing)
        {
            playing = false;
            GetComponent<AudioSource>().Stop();
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}

public class PlayPiano : PianoTask
{
    public void Play_Piano()
    {
        PlayPiano();
    }
}
