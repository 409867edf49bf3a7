using UnityEngine;

/// <summary>
/// Sound and music settings kept in PlayerPrefs; both are on until the player turns them off.
/// </summary>
public static class UserPrefs
{
    public static bool isSound
    {
        get { return PlayerPrefs.GetInt("isSound", 1) == 1; }
        set { PlayerPrefs.SetInt("isSound", value ? 1 : 0); }
    }

    public static bool isMusic
    {
        get { return PlayerPrefs.GetInt("isMusic", 1) == 1; }
        set { PlayerPrefs.SetInt("isMusic", value ? 1 : 0); }
    }
}

/// <summary>
/// Values kept for the session only.
/// </summary>
public static class Variables
{
    // True picks the gameplay music on the next loading screen, false the menu music.
    public static bool musicType;
}
