using UnityEngine;

/// <summary>
/// Level 13: the items listed in steps must be picked, used or dropped in that order. Each step
/// done moves the arrow on, and the last one ends the task; other items are ignored.
/// </summary>
public class Level13Manager : MonoBehaviour
{
    public string[] steps;
    int step;

    public void OnItemPicked(string name)
    {
        if (step < steps.Length && name == steps[step])
        {
            step++;
            if (step == steps.Length)
                Invoke("EndTask", 2f);
            else
                FindObjectOfType<LevelTargets>().AssignTarget();
        }
    }

    public void OnItemDropped(string name)
    {
        OnItemPicked(name);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
