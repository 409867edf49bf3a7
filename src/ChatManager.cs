using UnityEngine;

/// <summary>
/// Sits on the object that holds Dialouges, and puts each line in a speech bubble over its speaker.
/// </summary>
public class ChatManager : SingletonForScripts<ChatManager>
{
    /// <summary>
    /// A canvas with a ChatPanel child; each line gets its own copy, which destroys itself.
    /// </summary>
    public GameObject ChatPanelPrefab;

    public void ShowDialog(GameObject speaker, string text, PositionSet position, int time)
    {
        GameObject canvas = Instantiate(ChatPanelPrefab);
        canvas.GetComponentInChildren<ChatPanel>().SetDialog(text, speaker, position, time);
    }
}
