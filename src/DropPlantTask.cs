/*
 * Droped raises the plant count. Once Update sees the count reach two, the objective advances and
 * the task completes three seconds later.
 */
using UnityEngine;

public class DropPlantTask : MonoBehaviour
{

    public int PlantDrop;
    private bool taskComplete;
   
    void Update()
    {
        if (!taskComplete && PlantDrop >= 2)
        {
            // taskComplete is set in the same frame, so EndTask is scheduled only once.
            Invoke("EndTask", 3.0f);
            taskComplete = true;
        }
    }
    public void Droped()
    {
        PlantDrop++;
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
