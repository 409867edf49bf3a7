/*
 * Helpers that show an indexed arrow with its collider, steer the scene's CharacterIK right hand,
 * and parent a bag to the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class study_level_manager : MonoBehaviour {

	public GameObject[] arrows;
	public BoxCollider[] colliders;
	public Transform bagpos;
	public Transform hand_LTargetInPlayer;
	public GameObject player;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show_Hide_arrows(int n){
		// arrows and colliders are parallel arrays, so index n must be valid in both.
		arrows [n].SetActive (true);
		colliders [n].enabled = true;
	}
	public void hold_book(){
		CharacterIK sm= FindObjectOfType<CharacterIK> ();
		sm.isActiveIK = true;
		sm.Hand_Target_R=sm.transform.FindChild("ShoweRightHandIK");
}
	public void switchOnCharacterIK(int n){
		CharacterIK sm= FindObjectOfType<CharacterIK> ();

			sm.isActiveIK = true;
			sm.LevelNo=3;
			sm.weight=0;
			sm.targetWieght=0.34f;
			sm.Hand_Target_R=hand_LTargetInPlayer;
			// IK switches off at 0.2 s and back on at 0.5 s, when hold_book retargets the hand to
			// the ShoweRightHandIK child.
			Invoke ("switchOffCharacterIK", 0.2f);
			Invoke("hold_book",0.5f);

	}

	public void switchOffCharacterIK(){
		CharacterIK sm= FindObjectOfType<CharacterIK> ();
		sm.isActiveIK =false;
	}
	public void wearSchool_Bag(Transform bag){
		bag.transform.SetParent (player.transform);
		bag.transform.ResetLocalTransform ();
		Debug.Log ("wear it");
	}
}
