/*
 * Walks the object through the path points in order at speed units per second while enableMove is
 * set, then stops and tells Level18Manager it has arrived.
 */
using UnityEngine;

public class MoveAtPath : MonoBehaviour {

	public bool enableMove;
	public Transform[] path;
	int index;
	public float speed;
	Animator animator;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update()
	{

		if(enableMove)
		{
			
			animator.SetBool("Walk",true);
			
			transform.position = Vector3.MoveTowards(transform.position,path[index].position,speed * Time.deltaTime);
			
			// A squared distance under 0.1 means the object is within about 0.32 units of the
			// point.
			if((transform.position - path[index].position).sqrMagnitude < 0.1f)
			{
				index++;
				
				if(index >= path.Length)
				{
					animator.SetBool("Walk",false);
					enableMove = false;

					FindObjectOfType<Level18Manager>().NPCReachAtTarget();
				}
			}
		}
	}
}
