/*
 * Spins the object three degrees about its local X axis each frame while move is true.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour
{
    public bool move;

    private void Update()
    {
        if (move)
        {
            transform.Rotate(3, 0, 0);
        }
        else
        {
            transform.Rotate(0, 0, 0);
        }
    }


}
