using UnityEngine;

/// <summary>
/// On the table (level 18). When the cooking is done the player is freed and the table becomes
/// usable; using it sets the breakfast out and ends the task.
/// </summary>
public class PlaceBreakfastOnTable : MonoBehaviour
{
    public GameObject breakfast;

    public void StartBehavior()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void PlaceBreakfast()
    {
        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        breakfast.SetActive(true);
        Invoke("EndTask", 2f);
    }

    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
