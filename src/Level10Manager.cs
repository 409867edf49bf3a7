/*
 * Runs a fire level in two phases: a NavMesh agent carries a moving fire toward target, and once
 * fireMoving is false the spray point opens and particle hits fill a bar toward 150. The once flag
 * makes the switch to the second phase run on a single frame. Reaching the target within one unit
 * turns on fire2 and schedules a lost ending two seconds later; the next frame also runs the phase
 * switch, since fireMoving is then false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Level10Manager : MonoBehaviour
{
    public ParticleSystem fire;
    public GameObject fire2;
    public Boolean stopped;
    public NavMeshAgent MovingFire;
    public Transform target;
    public BoxCollider SprayPoint;
    Boolean once;
    public MorteinController mortein;
    private Int32 Hit;
    public Image insectsLeft;
    public bool fireMoving;
    public Transform finalCam;
    public Transform finalCamPos;

    private void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        insectsLeft = GameObject.Find("FillBarFlies").GetComponent<Image>();
        SingletonForScripts<References>.Instance.BarText.text = "Spreading Fire";
        insectsLeft.fillAmount = 0;
        stopped = false;
        MovingFire.SetDestination(target.position);
        fireMoving = true;
    }

    private void Update()
    {
        if(fireMoving)
        {
            if (Vector3.Distance(MovingFire.transform.position, target.position) < 1)
            {
                fireMoving = false;
                fire2.SetActive(true);
                Invoke("EndLost", 2);
            }
        }
        else if(!fireMoving && !once)
        {
            once = true;
            SprayPoint.enabled = true;
            SingletonForScripts<References>.Instance.BarText.text = "Big Fire";
            insectsLeft.fillAmount = 0;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }

    private void OnParticleCollision(GameObject other)
    {
        if (!stopped)
        {
            Hit++;
            // Dividing by 150.0 keeps the fraction from truncating to zero: 75 hits give a fill of
            // 0.5.
            insectsLeft.fillAmount = (float)(Hit / 150.0);
            if (Hit == 150)
            {
                fire.Stop();
                stopped = true;
                // If the fire is still moving at the 150th hit, the fire stops but no win is
                // scheduled.
                if (!fireMoving)
                {
                    Invoke("End", 2f);
                }
            }
        } 
    }
    private void End()
    {
        mortein.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
    private void EndLost()
    {
        finalCam.position = finalCamPos.position;
        finalCam.rotation = finalCamPos.rotation;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(false);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
}
