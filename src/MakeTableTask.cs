using UnityEngine;

/// <summary>
/// On the table's drop place: each spoon or fork dropped here counts, and the task ends once all
/// of them are placed.
/// </summary>
public class MakeTableTask : MonoBehaviour
{
    /// <summary>
    /// Set to the number of spoons and forks to place.
    /// </summary>
    public int spoonForks;
    int placed;

    public void PlaceSpoonFork()
    {
        placed++;
        // Exactly the last placement schedules EndTask, so it runs once.
        if (placed == spoonForks)
        {
            Invoke("EndTask", 2f);
        }
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
