/*
 * Runs a two-stage pipe repair: an item whose name contains "CorrectTool" stops the leak, then one
 * containing "CorrectPipe" opens the mini-game, and any other item gets a dialog hidden two
 * seconds later. The private clog flag marks the second stage and only ever moves forward.
 * EndTaskWon and EndTaskLost free the player and report the outcome to QuestSystem.
 */
using System;
using UnityEngine;

public class FixPipe : MonoBehaviour
{
    public GameObject leakage;
    public GameObject MiniGame;
    public GameObject hole;
    private Boolean clog;
    public Collider[] colliders;
    public GameObject[] glows;
    private void Awake()
    {
        // Needs at least two Collider components on this object; index 0 stays off until the tool
        // stage passes, and then index 1 is turned off in its place.
        colliders = GetComponents<Collider>();
        colliders[0].enabled = false;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERLEAK);
    }
    public void OnFixedPipeUsed(string item)
    {
        if (!clog)
        {
            if (item.Contains("CorrectTool"))
            {
                glows[0].SetActive(false);
                clog = true;
                leakage.SetActive(false);
                colliders[1].enabled = false;
                colliders[0].enabled = true;
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong tool...  Bring the right one.. ");
                Invoke("deleteDialog", 2f);
            }
        }
        else if (clog)
        {
            if (item.Contains("CorrectPipe"))
            {
                glows[1].SetActive(false);
                // The player stays busy with motion zeroed until EndTaskWon or EndTaskLost clears
                // the flag.
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
                MiniGame.SetActive(true);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong pipe...  Go and buy the right one.. ");
                Invoke("deleteDialog", 2f);
            }
        }
    }
    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Wrong pipe...  Go and buy right one.. ");
    }
    public void EndTaskWon()
    {
        hole.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    public void EndTaskLost()
    {
        // A loss shows the leak again but leaves clog set, so a later call still asks for the
        // pipe, not the tool.
        leakage.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(false);

    }

}
