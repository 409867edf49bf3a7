/*
 * Counts placements and marks this part done on the third one. It shares the objective with a
 * linked ChipsPlace, which runs the same check the other way, so whichever part finishes second
 * ends the task.
 */
using UnityEngine;

public class BagBookBallDrop : MonoBehaviour {

    public ChipsPlace chips;
    public bool check;
    int count;

	// Use this for initialization
	void Start () {
        check = false;
        count = 0;
	}
	
	public void PlaceObject()
    {
        if (!check)
        {
            count++;
            if (count == 3)
            {
                check = true;
                if (chips.check)
                {
                    // Ends the task only if the chips part is already done; otherwise ChipsPlace
                    // ends it when its own count is reached.
                    Invoke("EndTask", 2f);
                }
            }
        }
    }

    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
