/*
 * Steps through five gifts in order: items[gifts] is the gift now in play and targets[gifts] its
 * drop spot, with gifts advancing on each drop. Nine seconds after Start the directional arrow is
 * pointed at the first gift.
 */
using UnityEngine;

public class Level11bManager : MonoBehaviour
{
    private int gifts;
    public GameObject[] items;
    public GameObject[] targets;
    private void Start()
    {
        gifts = 0;
        Invoke("TargetAssign", 9f);

    }
    void TargetAssign()
    {
        GameObject.FindObjectOfType<DirectionalArrowController>().target = items[0].transform;
    }
    /// <summary>
    /// Snaps the current gift onto its target at zero local position and rotation, then either ends
    /// the task after the fifth drop or makes the next gift pickable and shows its first child.
    /// </summary>
    public void OnGiftDropped()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        targets[gifts].transform.GetChild(0).gameObject.SetActive(false);
        items[gifts].transform.parent = targets[gifts].transform;
        items[gifts].transform.localPosition = Vector3.zero;
        items[gifts].transform.localEulerAngles = Vector3.zero;
        gifts++;
        if (gifts == 5)
        {
            Invoke("EndTask", 3f);
        }
        else
        {
            items[gifts].tag = "PickupItem";
            items[gifts].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void ItemPicked()
    {
        targets[gifts].transform.GetChild(0).gameObject.SetActive(true);
    }
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

}
