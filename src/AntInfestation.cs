/*
 * Handles spraying groups of ants. Each kill needs the player's `InteractionManager` to hold an
 * object whose name contains "BugKillerSpray"; without it, a three-second hint appears. A valid
 * call tints the group's particles red, counts the kill right away and destroys the group two
 * seconds later. The destroy step also hides the use button and advances the objective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AntInfestation : MonoBehaviour
{
    private int killCount;

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void KillAnts(GameObject ants)
    {
        if (!GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp
            || !GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains("BugKillerSpray"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Find the bug spray first.");
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3f));
            return;
        }
        // This assumes the group has at least four children, with a `ParticleSystem` at child
        // index 3.
        ants.transform.GetChild(3).gameObject.GetComponent<ParticleSystem>().startColor = Color.red;
        StartCoroutine(destroyObject(ants, 2f));
        killCount++;
        // `killCount` only grows, so every kill from the third onward calls `TaskComplete` again.
        if (killCount >= 3)
        {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }

    private IEnumerator destroyObject(GameObject gObject, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Destroy(gObject);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
