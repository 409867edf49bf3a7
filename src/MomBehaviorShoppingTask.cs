/*
 * Reacts to trigger zones named by exact strings as this object walks a shopping route. Pos1 stops
 * david's walk and the looped sound, Pos2 starts the shopping task's final coroutine, and EndTask
 * completes the quest task. The two Pos markers are deactivated after use so each fires once.
 */
using UnityEngine;

public class MomBehaviorShoppingTask : MonoBehaviour {
    public GameObject david;


    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Pos1")
        {
            david.GetComponent<Animator>().SetBool("ToWalking", false);
            collider.gameObject.SetActive(false);
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        }
        else if (collider.name == "Pos2")
        {
            // The coroutine is started on this component, so it keeps running only while this
            // object stays active.
            StartCoroutine(FindObjectOfType<ShoppingTask>().StartFinalBehavior());
            david.GetComponent<Animator>().SetBool("ToWalking", false);
            collider.gameObject.SetActive(false);
        }
        else if (collider.name == "EndTask")
        {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
        
    }
}
