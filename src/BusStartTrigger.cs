/*
 * Trigger that starts the school bus and its engine sound when the player enters.
 */
using UnityEngine;

public class BusStartTrigger : MonoBehaviour
{ 
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            FindObjectOfType<SchoolBusMove>().BusMove = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
        }
        else
        {
            // Other non-player colliders count only if their name contains Girl; such an object's
            // NPCFollow is flagged for the bus and its agent is sent to the LevelEndTrigger
            // object.
            if (collider.gameObject.name.Contains("Girl"))
            {
                collider.gameObject.GetComponent<NPCFollow>().BusCheck = true;
                collider.gameObject.GetComponent<NPCFollow>().npcAgent.SetDestination(GameObject.Find("LevelEndTrigger").transform.position);
            }
        }
    }
}
