/*
 * Runs a level where the player must take Mom's book while she sleeps and hide it before asking
 * her to go out. Start puts her to sleep and begins a cycle in which AwakeMom and SleepMom
 * schedule each other on random delays, until the book is picked and both stop rescheduling.
 * isSleeping tracks the phase, and bookHidden is public so it can be set outside this class. Every
 * ending goes through ChangeDialog or OnBookPicked, which hide the dialog at two seconds and
 * report the result at four.
 */
using System;
using UnityEngine;

public class Level12aManager : MonoBehaviour
{
    public GameObject bookInHand;
    public GameObject book;
    public Animator Mom;
    Boolean bookPicked;
    public Boolean bookHidden;
    Boolean isSleeping;
    private void Start()
    {
        Mom.SetTrigger("Sleep");
        isSleeping = true;
        bookPicked = false;

        // The integer overload of Random.Range excludes its maximum, so each wait is a whole 8 to
        // 11 seconds.
        Invoke("AwakeMom", UnityEngine.Random.Range(8, 12));
        Invoke("TargetAssign", 9f);
    }
    void TargetAssign()
    {
        GameObject.FindObjectOfType<DirectionalArrowController>().target = book.transform;
    }
    void AwakeMom()
    {
        if (!bookPicked)
        {
            Mom.SetTrigger("Sleep");
            isSleeping = false;
            Invoke("SleepMom", UnityEngine.Random.Range(8, 12));
        }
    }
    void SleepMom()
    {
        if (!bookPicked)
        {
            // Each time she falls asleep again an untaken book moves from her hand back to its own
            // object.
            bookInHand.SetActive(false);
            book.SetActive(true);

            Mom.SetTrigger("Sleep");
            isSleeping = true;

            Invoke("AwakeMom", UnityEngine.Random.Range(8, 12));
        }
    }
    public void OnBookPicked()
    {
        bookPicked = true;
        // Picking the book while she is awake fails at once; while she sleeps nothing happens yet.
        if (!isSleeping)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ");
            Mom.tag = "Untagged";
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
    }
    public void OnMomInteraction()
    {
        // With the book taken but not hidden, the fail dialog skips the greeting and its
        // two-second wait.
        if (bookPicked && !bookHidden)
        {
            ChangeDialog();
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Mom, let's go out and play...");
            Mom.tag = "Untagged";
            FindObjectOfType<PlayerController>().isBusy = true;

            Invoke("ChangeDialog", 2f);
        }
    }
    void ChangeDialog()
    {
        if (!bookPicked)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh no, I have to finish reading this book. ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
        else if (bookPicked && !bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
        else if (bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh alright, Let's go... ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndWin", 4f);
        }
    }
    void deleteDialog()
    {
        FindObjectOfType<PlayerController>().isBusy = false;

        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ");
    }
    void OnEndWin()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    void OnEndFail()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
