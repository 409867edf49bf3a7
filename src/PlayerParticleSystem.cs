/*
 * Shows or hides the level-complete effect when the type is "levelcomplete". Any other type string
 * is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerParticleSystem : MonoBehaviour
{
    public GameObject LevelComplete;
    private static Dictionary<string, int> db;

    public void ShowHide(string type, bool value)
    {
        switch (type)
        {
            case "levelcomplete":
                LevelComplete.SetActive(value);
                break;
        }
    }
}
