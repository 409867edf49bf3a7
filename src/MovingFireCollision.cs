/*
 * Counts particle hits on this moving fire while the Level10Manager reports fireMoving and shows
 * them on its insectsLeft bar. At 50 hits it stops the fire, hides the use button and destroys
 * this object.
 */
using UnityEngine;

public class MovingFireCollision : MonoBehaviour
{
    int Hit=0;

    public Level10Manager fire;
    public ParticleSystem fireParticle;

    void OnParticleCollision(GameObject other)
    {
	    if(FindObjectOfType<Level10Manager>().fireMoving){
		    Hit=Hit+1;
		    // The cast comes before the division so the fill is fractional. For example, 25 hits
		    // gives 0.5 and 50 hits gives a full bar.
		    fire.insectsLeft.fillAmount=(float) Hit/50f;
		    if(Hit==50)
		    {
			    this.GetComponent<NavMeshAgent>().enabled=false;
			    // The level ends here only if the manager's stopped flag is already set when the
			    // fiftieth hit lands.
			    if(fire.stopped)
			    	End();
			    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
			    FindObjectOfType<Level10Manager>().fireMoving=false;
			    fireParticle.Stop();
			    Destroy (gameObject);
		    }
	    }
    }

    void End(){
	    FindObjectOfType<MorteinController>().EndLevel();
    }
}
