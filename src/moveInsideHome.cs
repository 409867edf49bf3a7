/*
 * Two seconds after start, walks the character to goal. Fourteen seconds later, and only on the
 * object named DAD, it fades the splash screen in, replaces the MainLive object with a Resources
 * prefab, then fades back out.
 */
using UnityEngine;

public class moveInsideHome : MonoBehaviour {

	NavMeshAgent agent;
	Animator animate_player;

	public Transform goal;
	
	void Start () {
		animate_player = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		Invoke("goHome",2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void goHome(){
		animate_player.SetFloat("motion",1f);
		agent.SetDestination(goal.position);
		Invoke ("nextScene", 14f);
	}

	void nextScene(){
		if(transform.name=="DAD") {
			if(FindObjectOfType<splashscreen_live>()){
				FindObjectOfType<splashscreen_live>().unChecked=false;
				FindObjectOfType<splashscreen_live>().Checked=true;
				Invoke ("togglestate", 2f);
			}
		}
	}
	void togglestate(){
		if(GameObject.FindWithTag ("MainLive")){
			GameObject introsecene = GameObject.FindWithTag ("MainLive");
			Destroy (introsecene);
			GameObject.Instantiate (Resources.Load ("ui_winterStory/insideHome_live"));
		}
		// Checked is cleared before unChecked is set because, with both true, Update raises and
		// lowers alpha in the same frame and the fade stalls.
		FindObjectOfType<splashscreen_live>().Checked=false;
		FindObjectOfType<splashscreen_live>().unChecked=true;
	}
}
