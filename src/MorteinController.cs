using UnityEngine;

/// <summary>
/// The bug spray. Each use sprays until the player's spray animation calls StopSpray (through
/// HandPosition.SetPosition); the insect, ant and fire scripts call EndLevel once all is sprayed.
/// </summary>
public class MorteinController : MonoBehaviour
{
    public ParticleSystem spray;

    public void SprayMortein()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        spray.Play();
    }

    public void StopSpray()
    {
        spray.Stop();
    }

    public void EndLevel()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
