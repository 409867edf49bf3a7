/*
 * Makes the dog follow the player once SetBehavior is called. That call disables the dog's
 * collider, untags it, hides the use button, advances the objective and resumes the NavMeshAgent.
 * From then on, each frame picks the dog's animation and speed, then steers it to the player's
 * DogFollowPoint child.
 */
using UnityEngine;

public class DogWalk : MonoBehaviour {
    public GameObject leash;
    bool startWalking;
    GameObject player;
    NavMeshAgent dogAgent;
	// Use this for initialization
	void Start () {
        player = GameObject.FindWithTag("Player");
        dogAgent = gameObject.GetComponent<NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update () {

		if(startWalking)
        {
            
            // Exactly zero velocity counts as standing: both animation flags go off and the speed
            // is left as it was.
            if(dogAgent.velocity.magnitude == 0)
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", false);
                gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
            }
            else if (player.GetComponent<PlayerController>().isRun)
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", true);;
                gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
                // The dog runs at 3.5 while the player runs and walks at 1.5 otherwise.
                dogAgent.speed = 3.5f;
            }
            else
            {
                gameObject.GetComponent<Animator>().SetBool("dogRun", false);
                gameObject.GetComponent<Animator>().SetBool("dogWalk", true);
                dogAgent.speed = 1.5f;
            }
            // The destination is refreshed every frame, so the dog keeps tracking the player's
            // moving follow point.
            dogAgent.SetDestination(player.transform.FindChild("DogFollowPoint").position);
        }
	}

    public void SetBehavior()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.tag = "Untagged";
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        startWalking = true;
        dogAgent.Resume();
    }

    void ActiveLeash()
    {
        leash.SetActive(true);
    }
}
