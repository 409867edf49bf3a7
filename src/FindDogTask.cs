/*
 * Runs the find-the-dog task. At start the dog's agent heads for the meat with its run animation,
 * and the player starts calling it. Update waits until the dog is within 2 units of this object,
 * which stops the run animation. It then waits until the player is within 4 units, and the task
 * completes 3 seconds later. CallPet shows a call every 6 seconds and hides it after 2, until end
 * is set.
 */
using UnityEngine;

public class FindDogTask : MonoBehaviour {

    public GameObject Dog;
    public Transform meat;
    bool hasDog;

    int msg;

    bool end;

    void Start()
    {
        msg = 0;
        hasDog = false;
        Dog.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(meat.position);
        Dog.GetComponent<Animator>().SetBool("dogRun",true);
        CallPet();
    }

    void Update ()
    {
        if(!end)
        if(Vector3.Distance(Dog.transform.position, transform.position) < 2 && !hasDog)
        {
            hasDog = true;
            Dog.GetComponent<Animator>().SetBool("dogRun", false);
        }
        else if (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) < 4 && hasDog)
        {
            end = true;
            Invoke("EndTask", 3);
        }
    }

    void CallPet()
    {
        if(msg == 0)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Tommy...!!");
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Where Are You..!!");
        }

        Invoke("ShowHide", 2f);

        if(!end)
        {
            Invoke("CallPet", 6);
            // Random.Range(0, 2) gives 0 or 1, so the first call always says Tommy and each later
            // call picks either line with equal chance.
            msg = Random.Range(0, 2);
        }
    }

    void ShowHide()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch");
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
