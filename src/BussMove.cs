/*
 * Moves a bus forward at 4 units per second in its local forward direction while BusMove is true
 * and sets move on every WheelRotate. The first frame of movement also deactivates every kid
 * object; the bus has no stopping point here.
 */
using UnityEngine;

public class BussMove : MonoBehaviour {

    public bool BusMove;
    public Transform finalPoint;
    public WheelRotate[] wheel;
    public GameObject[] kids;

    bool kidHide;
	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (BusMove)
        {
            hideKids();
            foreach (WheelRotate t in wheel)
            {
                t.move = true;
            }
            transform.Translate(Vector3.forward * Time.deltaTime * 4f);
        }
	}

    /// <summary>
    /// kidHide latches, so the kids are switched off only on the first moving frame rather than
    /// every frame.
    /// </summary>
    void hideKids()
    {
        if (!kidHide)
        {
            kidHide = true;
            foreach (GameObject g in kids)
            {
                g.SetActive(false);
            }
        }
    }
}
