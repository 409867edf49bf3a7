/*
 * Sends the agent to dest at start. A context-menu command clones dest at each corner of the
 * agent's path, naming the clones c0, c1 and so on.
 */
using UnityEngine;

public class tempAgent : MonoBehaviour {

	public NavMeshAgent agent;
	public Transform dest;

	// Use this for initialization
	void Start () {
		agent.SetDestination(dest.position);
	}

[ContextMenu("Set corner")]
	void SetAllCorners(){
		Vector3[] corners = agent.path.corners;
		Debug.LogError(corners.Length);
		for(int i=0;i<corners.Length;i++){
			GameObject c =Instantiate(dest.gameObject,corners[i],Quaternion.identity) as GameObject;
			c.name = "c"+i;
			if(i==0){
				c0 = c.transform;
			}
		}
	}

	[ContextMenu("Set NextPoint")]
	void UpdateNextPosition(){

	}

	Transform c0;

}
