/*
 * Lets the player clean one dirt patch by walking into its trigger while holding an item whose
 * name contains "vacuum"; without it a hint dialog shows until the player leaves. A clean runs on
 * two timers: after one second the first child of the held item is hidden and Level11aClean.Remove
 * counts the patch, and after 1.6 seconds the player is freed and the pile destroys itself. The
 * clean flag stops a second entry from starting the sequence again in that time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JunkPile : MonoBehaviour
{
    private Boolean clean;
    private void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            if (c.gameObject.CompareTag("Player"))
            {

                // Only a held item whose name contains "vacuum" cleans the patch; a player entering
                // without it gets the hint dialog instead.
                if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum"))
                {
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                    GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                    clean = true;
                    Invoke("HideVacuumair", 1f);
                    Invoke("OnEnd", 1.6f);
                }
                else
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch");
            }
        }
    }
    /// <summary>
    /// The hint is hidden on any player exit, including one after a clean has started.
    /// </summary>
    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch");
        }
    }
    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindObjectOfType<Level11aClean>().Remove();
    }
    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Destroy(gameObject);
    }
}
