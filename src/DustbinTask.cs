/*
 * Counts paper balls dropped into the bin, and 3 seconds after the sixth it advances the objective
 * and completes the quest task. DropTask calls throwPaperBall once per ball.
 */
using UnityEngine;

public class DustbinTask : MonoBehaviour
{
    int paperballs;

    // Use this for initialization
    void Start()
    {
        paperballs = 0;
    }

    public void throwPaperBall()
    {
        paperballs++;
        if (paperballs == 6)
        {
            Invoke("EndTask", 3f);
        }
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();

    }
}
