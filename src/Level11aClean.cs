/*
 * Counts down junk as junk piles report being cleaned through Remove; when it reaches zero or
 * below it marks the task complete once and, two seconds later, frees the player, resets its
 * animation and reports a win to QuestSystem.
 */
using System;
using UnityEngine;

public class Level11aClean : MonoBehaviour
{
    public Int32 junk;
    Boolean isTaskComplete;
    public void Remove()
    {
        if (!isTaskComplete)
        {
            junk--;
            if (junk <= 0)
            {
                isTaskComplete = true;
                Invoke("OnEnd", 2f);
            }
        }
    }
    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
