/*
 * Drives a school bus forward at 4 units per second and spins its wheels while BusMove is true.
 * Once its world x reaches 195 it clears BusMove, stops the wheels and the looped sound, and
 * sounds the horn a single time.
 */
using UnityEngine;

public class SchoolBusMove : MonoBehaviour {

    public bool BusMove;
    public WheelRotate[] wheel;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (BusMove)
        {
            foreach (WheelRotate t in wheel)
            {
                t.move = true;
            }
            transform.Translate(Vector3.forward * Time.deltaTime * 4f);

            // The check uses world x even though movement is along local forward, so the bus must
            // face along positive x to reach 195.
            if(transform.position.x >= 195)
            {
                BusMove = false;
                foreach (WheelRotate t in wheel)
                {
                    t.move = false;
                }
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSHORNSOUND);
            }
        }
	}
}
