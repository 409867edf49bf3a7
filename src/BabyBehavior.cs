/*
 * Plays the crying sound on start, and StartBehavior turns the baby into a pickup item. It does
 * this by disabling this script and enabling DropTask and the end-task collider, and a second
 * later it sets the baby as the player's pickup and shows the pickup button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BabyBehavior : MonoBehaviour
{
    public GameObject endTask;
    void Start()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BABYCRYINGSOUND);
    }
    void Update()
    {

    }
    public void StartBehavior()
    {
        gameObject.tag = "PickupItem";
        gameObject.GetComponent<BabyBehavior>().enabled = false;
        gameObject.GetComponent<DropTask>().enabled = true;
        endTask.GetComponent<BoxCollider>().enabled = true;
        Invoke("ShowPickUp", 1);
    }

    void ShowPickUp()
    {
        FindObjectOfType<InteractionManager>().ToPickUp = gameObject;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
    }
}
