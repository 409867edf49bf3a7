/*
 * Makes an animated character turn its head toward another object through the Animator look-at IK.
 * Entering an NPC trigger sets that NPC as the target and, on a coin flip, starts looking and
 * makes both characters talk. LookTowardsPlayer targets the object tagged Player, and leaving a
 * Player or NPC trigger clears the target.
 */
using UnityEngine;

public class LookBehaviour : MonoBehaviour
{
    public bool look;
    public Transform target;
    Animator animator;
    int randomlook = 0;
    
    void Start()
    {
        animator = GetComponent<Animator>();
    }
    void OnAnimatorIK(int layer)
    {
        if (look)
        {
            animator.SetLookAtWeight(0.5f);
            // Looks at a point 2 units above the target's origin at half weight; OnAnimatorIK only
            // runs for layers with IK Pass enabled.
            animator.SetLookAtPosition(target.position+new Vector3(0,2.0f,0));
        }
       
    }
    private void OnTriggerEnter(Collider other)
    {
              
        if (other.gameObject.CompareTag("NPC"))
        {
            // Integer Random.Range excludes the upper bound, so this is 0 or 1 with even odds.
            randomlook = Random.Range(0, 2);
           
            if (randomlook == 1)
            {
                look = true;
                if (GetComponent<AnimalBehaviour>())
                {
                    GetComponent<AnimalBehaviour>().Talk();
                    if (other.gameObject.GetComponent<AnimalBehaviour>())
                    {
                        other.gameObject.GetComponent<AnimalBehaviour>().Talk();

                    }
                }
            }
            
            target = other.gameObject.transform;
        }
    }

    public void LookTowardsPlayer()
    {
        look = true;
        if (!GetComponent<AnimalBehaviour>().isBully)
        {
            GetComponent<AnimalBehaviour>().Talk();
        }
        target = GameObject.FindWithTag("Player").transform;
    }

    private void OnTriggerExit(Collider other)
    { 
       if (other.gameObject.CompareTag("Player"))
        {
            look = false;
            target = null;
        }


        if (other.gameObject.CompareTag("NPC"))
        {
            look = false;
            target = null;
        }
       
    }
}
