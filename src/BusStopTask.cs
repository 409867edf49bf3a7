/*
 * Each frame, checks whether the public Kids count has reached two. One second later it starts the
 * bus and frees the player, and three seconds after that it advances the objective and completes
 * the task.
 */
using UnityEngine;

public class BusStopTask : MonoBehaviour {

    bool done;
    public int Kids;
	// Use this for initialization
	void Start () {
        Kids = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // done is set at once, so the check cannot schedule EndTask twice while the one-second
        // delay runs.
        if(!done && Kids >= 2)
        {
            done = true;
            Invoke("EndTask", 1f);
        }
	}

    void EndTask()
    {
        FindObjectOfType<BussMove>().BusMove = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Invoke("ShowEnd", 3f);
    }

    void ShowEnd()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
