using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current objective of the level at Constants.newLevelOrder; NextObjective moves on
/// through that level's list. Past the end of the list the last one stays shown.
/// </summary>
public class ObjectiveManager : SingletonForScripts<ObjectiveManager>
{
    [System.Serializable]
    public class LevelObjectives
    {
        public string[] objectives;
    }

    public Text objectiveText;
    public LevelObjectives[] levels = new LevelObjectives[0];
    public int currentObjective;

    void Start()
    {
        currentObjective = 0;
        ShowObjective();
    }

    public void NextObjective()
    {
        currentObjective++;
        ShowObjective();
    }

    void ShowObjective()
    {
        if (Constants.newLevelOrder < levels.Length && currentObjective < levels[Constants.newLevelOrder].objectives.Length)
        {
            objectiveText.text = levels[Constants.newLevelOrder].objectives[currentObjective];
        }
    }
}
