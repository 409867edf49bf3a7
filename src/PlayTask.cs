using UnityEngine;

/// <summary>
/// Fetch with the cat: the picked-up ball is thrown, the cat sets off once the ball has left the
/// hand (ThrowBall lets it go after 1 s), and the task ends when the cat brings it back.
/// </summary>
public class PlayTask : MonoBehaviour
{
    public CatBallTask cat;

    public void ThrowBall()
    {
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<Animator>().SetTrigger("ThrowSnowBall");
        player.GetComponent<HandPosition>().Grabed = false;
        player.GetComponent<InteractionManager>().ToPickUp = null;
        Invoke("SendCat", 1.5f);
    }

    void SendCat()
    {
        cat.active = true;
    }

    public void GotBackBall()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
