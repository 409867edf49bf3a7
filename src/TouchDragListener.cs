/*
 * Lets an object be dragged in the snowCam view and placed on release. A drop counts only when its
 * x-y distance to target lies strictly between min and max. A counted drop shows target, plays the
 * correct sound and sets placed; otherwise the object returns to its starting local position.
 */
using UnityEngine;

public class TouchDragListener : MonoBehaviour
{

	Vector3 initPos;
	bool selected;
	public Camera snowCam;
	public Transform target;
	public bool placed;
	public float min,max;
	
	void Start ()
	{
		initPos = transform.localPosition;	
	}
	
	void OnMouseDown ()
	{
		
	}

	void OnMouseUp ()
	{
		if(Vector3.Distance (new Vector3 (target.position.x, target.position.y, 0), new Vector3 (transform.position.x, transform.position.y, 0)) <max)
			if(Vector3.Distance (new Vector3 (target.position.x, target.position.y, 0), new Vector3 (transform.position.x, transform.position.y, 0)) >min){
			placed = true;
			// On success the dragged object is moved to the world origin.
			transform.position = Vector3.zero;
			target.gameObject.SetActive (true);
			FindObjectOfType<Level6Manager> ().correct.Play ();
			return;
		}
		transform.localPosition = initPos;

	}

	void OnMouseDrag ()
	{
		
		Vector3 pos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
		pos = snowCam.ScreenToWorldPoint (pos);
		// The original depth is restored so the drag moves the object only in x and y.
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
