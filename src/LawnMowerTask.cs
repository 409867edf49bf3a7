/*
 * Toggles the lawn mower between carried and free. AttachWithPlayer starts the sound, smoke and
 * cutter animation and turns the player toward the mower. A second later, Attach parents the mower
 * to the player at a fixed offset, advances the objective and sets Attached. A call while attached
 * stops the sound and smoke, detaches the mower and plays the normal animation.
 */
using UnityEngine;

public class LawnMowerTask : MonoBehaviour {

    public bool Attached;
    public bool lookRotate;
    public GameObject Leaves;
    private GameObject _player;
    public GameObject Smoke;

    public void AttachWithPlayer(GameObject player)
    {

        if (!Attached)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
      
            }
            _player = player;
            player.GetComponent<HandPosition>().lookRotate = true;
            // Attached only becomes true inside Attach, so a second call within that second starts
            // the attach steps again and moves the one pending Attach to a second after it.
            CancelInvoke("Attach");
            Invoke("Attach",1);
            
            _player.GetComponent<Animator>().SetTrigger("cutter");
            Smoke.SetActive(true);
                
        }
        else if (Attached)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Stop();
      
            }
            // Uses the _player stored by the earlier attach; the player passed to this call is not
            // used on this path.
            DeAttach();
            _player.GetComponent<Animator>().SetTrigger("normal");
            Smoke.SetActive(false);

        }
    }

    public void Attach()
    {
        // The objective advances on every attach, not only the first.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        _player.GetComponent<HandPosition>().lookRotate = false;
        transform.SetParent(_player.transform);
        setPosition();
        Attached = true;
    }

    public void DeAttach()
    {
        transform.SetParent(null);
        Attached = false;
        _player.GetComponent<HandPosition>().lookRotate = false;

    }

    public void LeaveShowHide(bool value)
    {
        Leaves.SetActive(value);
    }

    void setPosition()
    {
        transform.localPosition = new Vector3(0.1f, 0.52f, 1.03f);
        transform.localEulerAngles = new Vector3(270.01f, 123.69f, 0);
    }
}
