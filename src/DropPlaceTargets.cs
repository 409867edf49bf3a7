/*
 * Maps a decoration name to its glow object and turns that glow on or off.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropPlaceTargets : MonoBehaviour {
    
    public GameObject glow1, glow2, glow3, glow4, glow5, glow6;
    /// <summary>
    /// The match is exact and case-sensitive: ActivateGlow("Deco3", true) activates glow3, while
    /// any name outside Deco1 to Deco6 changes nothing.
    /// </summary>
    public void ActivateGlow(string glow, bool val)
    {
        switch (glow)
        {
            case "Deco1":
                glow1.SetActive(val);
                break;
            case "Deco2":
                glow2.SetActive(val);
                break;
            case "Deco3":
                glow3.SetActive(val);
                break;
            case "Deco4":
                glow4.SetActive(val);
                break;
            case "Deco5":
                glow5.SetActive(val);
                break;
            case "Deco6":
                glow6.SetActive(val);
                break;
        }
    }
    static Dictionary<string, int> dc;

}
