/*
 * Makes the dog jump through a ring once the pet show has reached its start; a ring named with
 * "End" also halts the dog, frees the player and completes the task 1.5 s later.
 */
using UnityEngine;

public class RingJump : MonoBehaviour
{
	public GameObject Dog;
	public PetShowTask pet;

	void OnTriggerEnter (Collider other)
	{
		if (pet.reached && other.gameObject.name.Contains ("Dog")) {
			Dog.GetComponent<Animator> ().SetTrigger ("dogJump");
			if (gameObject.name.Contains ("End")) {
				Invoke ("EndTask", 1.5F);
			}
		}
	}

	void EndTask ()
	{
		Dog.GetComponent<NavMeshAgent> ().speed = 0;
		Dog.GetComponent<Animator> ().SetBool ("dogRun", false);
		Dog.GetComponent<Animator> ().SetBool ("dogWalk", false);
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
