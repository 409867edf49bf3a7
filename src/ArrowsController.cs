/*
 * Steps through a row of guide arrows, with only `current` shown. For example, with three arrows
 * and `current` 0, a call hides arrow 0 and shows arrow 1. Once `current` reaches the length,
 * further calls do nothing.
 */
using UnityEngine;

public class ArrowsController : MonoBehaviour
{
    public GameObject[] Arrows;
    public int current;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void ActivateNextArrows()
    {
        if (current < Arrows.Length)
        {
            Arrows[current].SetActive(false);
            current++;
        }

        if (current < Arrows.Length)
        {
            Arrows[current].SetActive(true);
        }
    }
}
