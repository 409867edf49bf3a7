/*
 * Runs a level where the player must knock down the TV antenna before Dad will agree to go out.
 * OnAntennaHit handles both targets by name: a name containing "DAD" starts the greeting and
 * ChangeDialog two seconds later, and any other name drops the antenna once. The antennaDropped
 * flag alone decides Dad's answer; the drop also turns the TV off, disables every BoxCollider on
 * the antenna, enables its Animator and advances the objective.
 */
using System;
using UnityEngine;

public class Level12bManager : MonoBehaviour
{
    public Animator Antenna;
    public GameObject TV;
    Boolean antennaDropped;
    public Animator Dad;
    private void Start()
    {
        Dad.SetTrigger("Clap");
    }
    public void OnAntennaHit(string name)
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        if (name.Contains("DAD"))
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Dad, let's go out and play...");
            // Dad is untagged during the exchange and tagged "UseItem" again only if he refuses.
            Dad.tag = "Untagged";
            Invoke("ChangeDialog", 2f);
        }
        else if (!antennaDropped)
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            // ResetPlayer frees the player two seconds later, after the drop animation.
            Invoke("ResetPlayer", 2f);
            TV.SetActive(false);
            antennaDropped = true;
            var temp = Antenna.gameObject.GetComponents<BoxCollider>();
            for (int i = 0; i < temp.Length; i++)
            {
                temp[i].enabled = false;
            }
            // Once dropped, later non-Dad hits do nothing except hide the use button.
            Antenna.enabled = true;
            Antenna.gameObject.tag = "Untagged";
            
            Dad.SetTrigger("Clap");
            Dad.SetTrigger("Freakout");
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        }
    }
    void ResetPlayer()
    {
        FindObjectOfType<PlayerController>().isBusy = false;

    }
    void ChangeDialog()
    {
        // While the TV still works Dad refuses, can be asked again and the player is freed; after
        // the antenna drops he agrees and the task ends won four seconds later.
        if (!antennaDropped)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not now! Can't you see I'm watching TV. ");
            Dad.tag = "UseItem";
            Invoke("deleteDialog", 2f);
            // The player is freed at once here, while the refusal stays on screen until
            // deleteDialog runs two seconds later.
            FindObjectOfType<PlayerController>().isBusy = false;

        }
        else
        {
            Dad.SetTrigger("Freakout");
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Alright, let's go...");
            Invoke("deleteDialog", 2f);
            Invoke("OnEnd", 4f);
            Dad.SetTrigger("Stand");

        }
    }
    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Not now! Can't you see I'm watching TV. ");
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
