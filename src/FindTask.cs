/*
 * Completes the quest task on the first call to Picked; later calls do nothing.
 */
using UnityEngine;

public class FindTask : MonoBehaviour
{
    bool isFound;

    // Use this for initialization
    void Start()
    {
        isFound = false;
    }

    public void Picked()
    {
        if (!isFound)
        {
            isFound = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
