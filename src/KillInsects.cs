/*
 * Counts spray particle hits on one insect group and drives the shared FillBarFlies bar. At 200
 * hits the flies stop; at 300 the cockroaches stop, the glow hides and the group is clean. If the
 * group referenced by Insects is also clean, the level ends 3 seconds later; otherwise the bar
 * switches to show that group's progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillInsects : MonoBehaviour
{
    public ParticleSystem fly;
    public ParticleSystem cockroch;
    public KillInsects Insects;
    public bool isClean;
    public GameObject glow;
    public MorteinController mortein;
    int Hit;
    Image insectsLeft;

    // Use this for initialization
    void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        insectsLeft = GameObject.Find("FillBarFlies").GetComponent<Image>();
        isClean = false;
    }

    void OnParticleCollision(GameObject other)
    {
        if (!isClean)
        {
            print("Collided with mortein: " + Hit);
            Hit++;
            // Dividing by 300.0 keeps the result fractional, so 150 hits fills the bar to 0.5.
            insectsLeft.fillAmount = (float)(Hit / 300.0);
            if (Hit == 200)
                fly.Stop();
            if (Hit == 300)
            {
                glow.SetActive(false);
                cockroch.Stop();
                isClean = true;
                if (Insects.isClean)
                {
                    Invoke("End", 3f);
                }
                else
                {
                    insectsLeft.fillAmount = (float)(Insects.Hit / 300.0);
                }
            }
        }
    }

    void End()
    {
        mortein.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }

}
