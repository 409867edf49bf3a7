using UnityEngine;

public class ArrowDirection : MonoBehaviour {
    public Transform Target;
	
	// Update is called once per frame
	void Update () {
        // Target must be assigned, since Update reads it every frame.
        var direction = Target.position - transform.position;
        direction.y = 0;
        transform.forward = direction;
    }
}
