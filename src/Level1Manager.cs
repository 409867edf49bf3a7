using UnityEngine;

/// <summary>
/// Level 1 (warm clothes for the girl). Sits beside LevelTargets. The task text and camera tour
/// wait until the girl has asked for the clothes (NPCFollow); finishing the clothes choice
/// (SelectedCloth) ends the task.
/// </summary>
public class Level1Manager : MonoBehaviour
{
    public static Level1Manager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowLevelTaskDetail()
    {
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<PlayerController>().isBusy = false;
        // The camera was on the girl for her walk (NPCFollow.Awake); it goes back to the player.
        SmoothFollow cam = Camera.main.GetComponent<SmoothFollow>();
        cam.target = player.GetComponent<PlayerController>().CamFollow;
        FindObjectOfType<QuestSystem>().SowTaskTargets();
    }

    public void OnEndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
