/*
 * Teleports the player between the "MoveOutSide" and "MoveInSide" markers, with a fade-in. `Move`
 * blocks further teleports for five seconds.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
    private bool Move;

    private void OnTriggerEnter(Collider c)
    {
        if (c.name.Equals("MoveOutSide") && !Move)
        {
            transform.position = GameObject.Find("MoveInSide").transform.position;
            // Without this lock, landing inside the other marker's trigger would send the player
            // straight back.
            Move = true;
            Invoke("Reset", 5f);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }
        if (c.name.Equals("MoveInSide") && !Move)
        {
            transform.position = GameObject.Find("MoveOutSide").transform.position;
            Move = true;
            Invoke("Reset", 5f);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }
    }

    private void Reset()
    {
        Move = false;
    }
}
