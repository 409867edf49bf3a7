/*
 * Lets the player click a bottle during the stain task and plays its use animation; 5 s later it
 * puts the bottle back and checks its name against the stain type the machine picked.
 */
using UnityEngine;

public class TouchListener : MonoBehaviour
{
	public bool bottleSelected;
	private bool show;
	private Vector3 pos;
	private Quaternion rot;
	private GameObject bottle;
	public GameObject machine;
	// Use this for initialization
	void Start ()
	{
		show = false;
		// Starts true so clicks are ignored until StainTask.Wash clears it.
		bottleSelected = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && !bottleSelected) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);     
			RaycastHit hit;     
			// The ray reaches only 3 units, so a bottle must be near the camera to be picked.
			if (Physics.Raycast (ray, out hit, 3)) {
				if (hit.transform.name.Contains ("Bottle")) {
					bottleSelected = true;
					bottle = hit.collider.gameObject;
					pos = hit.transform.position;
					rot = hit.transform.rotation;
					// bottleSelected blocks further picks while this bottle animates, until
					// resetBottle runs.
					hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("Use");
					Invoke ("resetBottle", 5F);
				}
			}   
		}
	}

	public void resetBottle ()
	{
		bottle.transform.position = pos;
		bottle.transform.rotation = rot;
		bottleSelected = false;
		// Names must match exactly: type 1 needs "WaterBottle", 2 "VinegarBottle", 3
		// "DetergentBottle"; a match sets hasMaterial and returns the player, and any other bottle
		// shows a hint hidden 3 s later.
		int type = machine.GetComponent<StainTask> ().stainType;
		switch (type) {
		case 1:
			if (bottle.transform.name == "WaterBottle") {
				machine.GetComponent<StainTask> ().hasMaterial = true;
				machine.GetComponent<StainTask> ().ResetMom ();
			} else {
				if (!show) {
					SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Wrong material, Choose another one...");
					Invoke ("HideShow", 3F);
				}

			}
			break;
		case 2:
			if (bottle.transform.name == "VinegarBottle") {
				machine.GetComponent<StainTask> ().hasMaterial = true;
				machine.GetComponent<StainTask> ().ResetMom ();
			} else {
				if (!show) {
					SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Wrong material, Choose another one...");
					Invoke ("HideShow", 3F);
				}
			}
			break;
		case 3:
			if (bottle.transform.name == "DetergentBottle") {
				machine.GetComponent<StainTask> ().hasMaterial = true;
				machine.GetComponent<StainTask> ().ResetMom ();
			} else {
				if (!show) {
					SingletonForScripts<TutorialManager>.Instance.DialogBox (true, "Wrong material, Choose another one...");
					Invoke ("HideShow", 3F);
				}
			}
			break;
		}
	}

	void HideShow ()
	{
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox (false, "Wrong material, Choose another one...");
	}
}
