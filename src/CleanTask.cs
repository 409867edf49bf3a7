/*
 * Handles a grass or dirt patch that is removed once cleaned. Grass clears when the lawn mower
 * enters, and dirt clears when the player enters holding a vacuum. Either path sets clean, locks
 * the player and calls Level11aClean.Remove. It then schedules an effect and OnEnd, which frees
 * the player and destroys the patch. A dirt patch entered with empty hands shows a hint, which
 * OnTriggerExit hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class CleanTask : MonoBehaviour {

    public bool grass;
    public bool dust;
    public bool dirt;
    /// <summary>
    /// Set as soon as cleaning starts, so entries during the scheduled delays are ignored.
    /// </summary>
    bool clean;

    /// <summary>
    /// A patch cleans only once. Grass patches need the lawn mower to enter and a Level11aClean to
    /// exist; dirt patches need the player to enter holding something named "vacuum".
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            if (c.gameObject.transform.name.Contains("LawnMower") && grass)
            {
                if (FindObjectOfType<Level11aClean>())
                {
                    // Turns the mower's leaves on; HideLeaves turns them off half a second later.
                    c.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(true);
                    clean = true;
                    // The player is locked and the motion parameter zeroed until OnEnd releases
                    // them.
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);
                    // For grass, Remove runs at once; for dirt it is delayed into HideVacuumair.
                    FindObjectOfType<Level11aClean>().Remove();
                    Invoke("HideLeaves", 0.5f);
                    Invoke("OnEnd", 0.5f);
                }
                // Returns even when no Level11aClean exists, leaving clean false so a later entry
                // can try again.
                return;
            }

            if (dirt)
            {
                if (c.gameObject.CompareTag("Player"))
                {
                    // Only a held item whose name contains vacuum cleans dirt; holding anything
                    // else does nothing.
                    if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null)
                    {
                        if (c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum") && dirt)
                        {
                            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                            // Shows the vacuum's first child, which HideVacuumair turns off after
                            // one second.
                            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                            clean = true;
                            Invoke("HideVacuumair", 1f);
                            // OnEnd at 1.6 seconds comes after HideVacuumair at 1 second, so the
                            // vacuum effect is already off when the patch is destroyed.
                            Invoke("OnEnd", 1.6f);
                        }
                    }
                    else
                    {
                        // Reached only for dirt patches with empty hands; the grass message
                        // appears here only if the patch also has grass set.
                        if (c.gameObject.CompareTag("Player"))
                        {
                            if (grass)
                            {
                                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this grass patch");
                            }
                            if (dirt)
                            {
                                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides whichever patch messages apply whenever the player leaves, whether or not the patch
    /// was cleaned.
    /// </summary>
    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            if (grass)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch");
            }
            if (dirt)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch");
            }
        }
    }

    void HideLeaves()
    {
        // Reaches the mower through the player's ToUse object rather than the entering collider.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToUse.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(false);
        // Spawns the grass-cut effect at the patch's x and z, at a fixed height of -0.174.
        Instantiate(Resources.Load("Effects/grasscut"), new Vector3(transform.position.x, -0.174f, transform.position.z), Quaternion.identity);
    }

    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        FindObjectOfType<Level11aClean>().Remove();
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Destroy(gameObject);
    }
}
