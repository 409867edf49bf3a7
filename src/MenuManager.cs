using UnityEngine;

/// <summary>
/// Marks the menu bar, which Level18Manager finds and hides.
/// </summary>
public class MenuManager : MonoBehaviour
{
}
