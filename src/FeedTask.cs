/*
 * Completes the quest task on the first Feed call only; because isFeeded is public, it can also be
 * preset to block completion.
 */
using UnityEngine;

public class FeedTask : MonoBehaviour
{
    public bool isFeeded;

    // Use this for initialization
    void Start()
    {

    }

    public void Feed()
    {
        if (!isFeeded)
        {
            isFeeded = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
