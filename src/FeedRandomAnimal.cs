/*
 * Each time this is enabled, it activates one randomly chosen entry of Animals; earlier picks stay
 * active.
 */
using UnityEngine;

public class FeedRandomAnimal : MonoBehaviour {

    public GameObject[] Animals;

    void OnEnable ()
    {
        Animals[Random.Range(0,Animals.Length)].SetActive(true);
    }

}
