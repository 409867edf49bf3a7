/*
 * Gives a DirectionalArrowController the targets in order, one per AssignTarget call, and shows or
 * hides the arrow's object. The static Instance gives other scripts access to the last instance
 * awakened.
 */
using UnityEngine;

public class LevelTargets : MonoBehaviour
{

    public Transform[] targets;
    int _index;
    GameObject DirectionArrow;

    private static LevelTargets instance;

    public static LevelTargets Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // After 1 second, assigns the first target if the arrow has none yet.
        Invoke("InvokeStart", 1);
        if (FindObjectOfType<DirectionalArrowController>())
        {
            DirectionArrow = FindObjectOfType<DirectionalArrowController>().gameObject;
        }

        DisableTarget();
    }

    void InvokeStart()
    {
        if (FindObjectOfType<DirectionalArrowController>() &&
            !FindObjectOfType<DirectionalArrowController>().target)
        {
            AssignTarget();
        }
    }

    public void AssignTarget()
    {
        // Past the last target nothing happens; with three targets, calls one to three assign
        // targets 0 to 2 and later calls return.
        if (_index > targets.Length - 1)
        {
            return;
        }
        if (FindObjectOfType<DirectionalArrowController>())
        {
            FindObjectOfType<DirectionalArrowController>().target = targets[_index];
        }
        _index++;
    }

    public void DisableTarget()
    {
        if (DirectionArrow)
        {
            DirectionArrow.SetActive(false);
        }
    }

    public void EnableTarget()
    {
        if (DirectionArrow)
        {
            DirectionArrow.SetActive(true);
            if (GetComponent<Level1Manager>())
            {
            }
        }
    }

    void OnDisable()
    {
        if (DirectionArrow)
        {
            // Shows the arrow again so it is not left hidden once this component stops.
            DirectionArrow.SetActive(true);
        }
    }

}
