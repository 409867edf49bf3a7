/*
 * Throws this object toward `Direction`. `Throw` starts the `PlayTask` throw and then, one second
 * later, `applyforce` detaches the ball, enables physics and applies an impulse.
 */
using UnityEngine;

public class ThrowBall : MonoBehaviour
{
    public float Force;
    public Transform Direction;

    public bool throwActive;


    public void Throw()
    {
        if (!throwActive)
        {
            FindObjectOfType<PlayTask>().ThrowBall();
            Invoke("applyforce", 1f);
        }
    }

    private void applyforce()
    {
        // Repeated `Throw` calls within the second each schedule this method. The flag makes only
        // the first one launch the ball.
        if (!throwActive)
        {
            throwActive = true;
            gameObject.transform.SetParent(null);
            GetComponent<Rigidbody>().isKinematic = false;
            // The direction is normalized, so the impulse size equals `Force` no matter how far
            // away `Direction` is.
            GetComponent<Rigidbody>().AddForce((Direction.position - transform.position).normalized * Force, ForceMode.Impulse);
        }
    }
}
