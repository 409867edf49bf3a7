using UnityEngine;

/// <summary>
/// The wall spot for the poster the player carries. Using it plays the pasting animation; its
/// StickPoster event (through HandPosition) moves the poster from the hand onto this spot, and
/// its EndPoster event frees the player.
/// </summary>
public class PostTask : MonoBehaviour
{
    public void PastePoster()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("poster");
    }

    public void ResetPoster()
    {
        GameObject player = GameObject.FindWithTag("Player");
        GameObject poster = player.GetComponent<InteractionManager>().ToPickUp;
        poster.transform.SetParent(transform);
        poster.transform.localPosition = Vector3.zero;
        poster.transform.localEulerAngles = Vector3.zero;
        poster.tag = "Untagged";
        player.GetComponent<InteractionManager>().ToPickUp = null;
        player.GetComponent<HandPosition>().Grabed = false;
        Invoke("EndTask", 2f);
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
