/*
 * Counts chip placements and marks this part done on the second one, mirroring BagBookBallDrop
 * through bDrop.
 */
using UnityEngine;

public class ChipsPlace : MonoBehaviour {

    public BagBookBallDrop bDrop;
    public bool check;
    int chipsPlaced;
	// Use this for initialization
	void Start () {
        check = false;
        chipsPlaced = 0;
	}
	
    public void PlaceChips()
    {
        if (!check)
        {
            chipsPlaced++;
            if (chipsPlaced == 2)
            {
                check = true;
                // Ends the task only if the bag, book and ball part is already done, so whichever
                // part finishes last triggers the two-second end.
                if (bDrop.check)
                {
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
