// A plain stand-in for the outside analytics service: it keeps and prints each design event.
using System.Collections.Generic;
using UnityEngine;

public class GAManager : MonoBehaviour
{
    public List<string> designEvents = new List<string>();

    public void LogDesignEvent(string eventName)
    {
        designEvents.Add(eventName);
        Debug.Log("Design event: " + eventName);
    }
}
