using UnityEngine;

public class soundcheck : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Silences this object's audio at start when sound is off in UserPrefs.
        if (!UserPrefs.isSound)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
