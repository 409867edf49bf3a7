using UnityEngine;

/// <summary>
/// While enableMove, the bus drives along its way points facing the next one. On reaching
/// stopPoint it stops and raises atStopPoint, and waits until enableMove is set again. At the last
/// way point it stays.
/// </summary>
public class BusController : MonoBehaviour
{
    public delegate void AtStopPoint();
    public static event AtStopPoint atStopPoint;

    public bool enableMove = true;
    public Transform[] wayPoints;
    public Transform stopPoint;
    public float speed = 4f;
    int index;

    void Update()
    {
        if (!enableMove || index >= wayPoints.Length)
            return;

        Transform point = wayPoints[index];
        transform.LookAt(point);
        transform.position = Vector3.MoveTowards(transform.position, point.position, speed * Time.deltaTime);

        if ((transform.position - point.position).sqrMagnitude < 0.01f)
        {
            index++;
            if (point == stopPoint)
            {
                enableMove = false;
                if (atStopPoint != null)
                    atStopPoint();
            }
        }
    }
}
