/*
 * Runs a level as an ordered list of tasks. Awake reads each task prefab's camera anchors, and 0.1
 * seconds later ShowMission spawns the first task prefab and the chosen player. Each task types
 * out its text and plays a camera tour before the level targets are enabled. Callers report
 * progress through TaskComplete, which advances taskNumber and then either schedules the next task
 * or ends the level through GameManager. The level is always AllLevels[Constants.newLevelOrder],
 * and taskNumber is the shared cursor into its LevelTask array, so every method indexes through
 * those two values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestSystem : MonoBehaviour
{
    /// <summary>
    /// One level: its tasks in play order, the spawn slot for the player and which player type to
    /// spawn.
    /// </summary>
    [System.Serializable]
    public class Mission
    {
        /// <summary>
        /// Gives 0 for a null or empty task array and otherwise its length; the completion checks
        /// compare it against taskNumber after taskNumber has been incremented.
        /// </summary>
        public int NumberOfTask
        {
            get
            {
                if (LevelTask == null || LevelTask.Length == 0)
                {
                    return 0;
                }
                return LevelTask.Length;
            }
        }
        /// <summary>
        /// Index into References.playerPositions, used to place the spawned player.
        /// </summary>
        public int startPositionIndex;
        public QuestSystem.Task[] LevelTask;
        public PlayerTypes current_player = PlayerTypes.Boy;
    }
    /// <summary>
    /// One step of a level: the prefab spawned for it, the text typed out for it, and camera
    /// anchors read at runtime from that prefab's children.
    /// </summary>
    [System.Serializable]
    public class Task
    {
        public GameObject TaskPrefab;
        public string TaskText;

        /// <summary>
        /// Filled by FillAlldata from the prefab children named CamPosition1 to CamPosition3, in
        /// that order, skipping any that are absent.
        /// </summary>
        [HideInInspector]
        public List<Transform> CamPosition;

        /// <summary>
        /// Set by FillAlldata to the prefab child finalCam, or to CamPosition1 when there is no
        /// finalCam; the camera is placed here when the task ends.
        /// </summary>
        [HideInInspector]
        public Transform finalCam;
    }

    public delegate void InitializeDone();
    /// <summary>
    /// Static, so subscribers hear every ShowMission; it is raised after the task prefab and, for
    /// the first task, the player have been created.
    /// </summary>
    public static event InitializeDone onInitializeDone;

    public GameObject currentTask;
    public GameObject MissionDiscription;

    public Camera CamShow;

    /// <summary>
    /// When set, a failed task that is not the last one shows the fail screen and steps taskNumber
    /// back instead of moving on.
    /// </summary>
    public bool ShowTaskFailPanel;

    /// <summary>
    /// Set on each TaskComplete(bool) call to the opposite of the reported result.
    /// </summary>
    public bool isTaskFail;
    /// <summary>
    /// Guards the level-end branch so it runs at most once per QuestSystem.
    /// </summary>
    private bool isMissionCompleted;
    private GameObject MissionDisc;
    public bool showTaskOnStart = true;
    public QuestSystem.Mission[] AllLevels;
    /// <summary>
    /// Index of the current task; after TaskComplete it is one past the task just finished, hence
    /// the taskNumber-1 lookups.
    /// </summary>
    private int taskNumber;

    void Awake()
    {
        SingletonForScripts<AdsManager>.Instance.RequestForAd();
        Time.timeScale = 1;     //set timeScale back to one
        taskNumber = 0;
        // CamShow is looked up by object name and kept off until a camera tour or an end view
        // needs it.
        CamShow = GameObject.Find("Camshow").GetComponent <Camera>();
        CamShow.enabled = false;
        // The menu bar is hidden and made non-clickable while the level is set up; showCam or
        // ResetAll turn it back on.
        if (GameObject.FindWithTag("MenuBar"))
        {
            var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            canvas.alpha = 0;
            canvas.interactable = false;
            canvas.blocksRaycasts = false;

            _Debug.LogError("Disable Canvas groupr ... ");
        }
        // Camera anchors must be filled before any task runs, since showCam and the end views read
        // them.
        FillAlldata();
        // The first task is created a short delay after Awake, called by name through Invoke.
        Invoke("InitializeMissions",0.1f);
    }

    void InitializeMissions()
    {
        // Passing false holds back the task text and camera tour until after onInitializeDone has
        // fired, through OnStart.
        ShowMission(false);
    }


    /// <summary>
    /// Runs only when ShowMission is called with false; showTaskOnStart can skip the first task's
    /// intro.
    /// </summary>
    void OnStart()
    {
        if (showTaskOnStart)
        {
            SowTaskTargets();
        }
    }

    public void ShowMission(bool callTask = true)
    {
        // Destroys the previous task object, if any, before spawning the one at taskNumber.
        ResetAll();
        // With true the intro starts before the task prefab exists; with false it starts after
        // listeners have been told.
        if (callTask)
        {
            SowTaskTargets();
        }
        // Spawned at the origin with no rotation, so task prefabs carry their own world layout.
        currentTask = Instantiate(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskPrefab);
        currentTask.transform.position = Vector3.zero ;
        currentTask.transform.rotation = Quaternion.identity;
        
        // The player is spawned only for the first task and carries over between tasks.
        if(taskNumber == 0)
        {
            initPlayerForLevel(AllLevels[Constants.newLevelOrder]);
        }

        if (onInitializeDone != null)
        {
            onInitializeDone();
        }
        if (!callTask)
        {
            OnStart();
        }
    }

    private void initPlayerForLevel(Mission mission)
    {
        GameObject player = null;
        // Each known type spawns the matching entry of References.players, indexed by the enum
        // value; any other value is rewritten to Mom and the method re-enters with it.
        switch (mission.current_player)
        {
            case PlayerTypes.Dad:
                player = Instantiate(SingletonForScripts<References>.Instance.players[(int)PlayerTypes.Dad]);
                break;
            case PlayerTypes.Mom:
                player = Instantiate(SingletonForScripts<References>.Instance.players[(int)PlayerTypes.Mom]);
                break;
            case PlayerTypes.Boy:
                player = Instantiate(SingletonForScripts<References>.Instance.players[(int)PlayerTypes.Boy]);
                break;
            case PlayerTypes.Girl:
                player = Instantiate(SingletonForScripts<References>.Instance.players[(int)PlayerTypes.Girl]);
                break;
            default:
                mission.current_player = PlayerTypes.Mom;
                initPlayerForLevel(mission);
                break;
        }

        if (player)
        {
            // CopyTransform places the player at the level's start slot.
            player.transform.CopyTransform(SingletonForScripts<References>.Instance.playerPositions[mission.startPositionIndex]);
        }
        else
        {
            Debug.LogError("Player Not Found");
        }
    }

    public void SowTaskTargets()
    {
        // A new description object is spawned for every task; it types out the task text while
        // showCam runs the tour.
        MissionDisc = (GameObject)Instantiate(MissionDiscription, Vector3.zero, Quaternion.identity);
        StartCoroutine(MissionDisc.GetComponent<MissionTypeWriterController>().TypeWriter(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskText));
        StartCoroutine(showCam());
    }

    /// <summary>
    /// Snaps the intro camera to each anchor in turn, holds each for two seconds, adds two more
    /// seconds, then gives control back. Example: three anchors make an eight-second tour before
    /// the menu bar returns. A Lerp factor of 1 returns the target value, so each move is a jump.
    /// </summary>
    IEnumerator showCam()
    {
        CamShow.enabled = true;
        foreach (Transform cam in AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].CamPosition)
        {
            CamShow.transform.position = Vector3.Lerp(CamShow.transform.localPosition, cam.localPosition, 1);
            CamShow.transform.localEulerAngles = Vector3.Lerp(CamShow.transform.localEulerAngles, cam.localEulerAngles, 1);
            yield return new WaitForSeconds(2f);
        }

        yield return new WaitForSeconds(2f);

        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Enable Canvas groupr ... ");
            var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            canvas.alpha = 1;
            canvas.interactable = true;
            canvas.blocksRaycasts = true;
        }

        CamShow.enabled = false;

        // Targets become active only after the tour ends, so they cannot be used during it.
        LevelTargets.Instance.EnableTarget();
    }

    /// <summary>
    /// Runs after taskNumber has been incremented. With 3 tasks, finishing the third makes
    /// taskNumber 3, equal to NumberOfTask, so the level ends; finishing the first makes it 1, so
    /// task 0's end view is shown and the next task follows.
    /// </summary>
    void CheckMissionComplete() 
    {
        if (AllLevels[Constants.newLevelOrder].NumberOfTask == taskNumber && !isMissionCompleted)
        {
            if (GameObject.FindWithTag("MenuBar"))
            {
                _Debug.LogError("Disable Canvas groupr ... ");
                var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                canvas.alpha = 0;
                canvas.interactable = false;
                canvas.blocksRaycasts = false;
            }

            // taskNumber-1 is the task just finished, whose finalCam frames the result.
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.localEulerAngles;
            }
            // The player's motion is zeroed and it is marked busy so it stands still while the end
            // view and results play.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

            isMissionCompleted = true;
            // The result screen opens four seconds later, while progress is saved and the
            // completion effects start at once.
            Invoke("MissionCompleteDisplay", 4f);
            SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);
            FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
            // Reports the level as a one-based number.
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
            _Debug.LogError("Level Complete .... ");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            return;
        }
        else
        {
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.localEulerAngles;
				if (GameObject.FindWithTag("MenuBar"))
				{
					_Debug.LogError("Disable Canvas groupr ... ");
					var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
					canvas.alpha = 0;
					canvas.interactable = false;
					canvas.blocksRaycasts = false;
				}
            }
			
            // The next task appears after three seconds, which leaves the end view on screen.
            Invoke("ShowNextTask", 3f);
            return;
        }
    }

    /// <summary>
    /// Same flow as the parameterless check, but a failed result either ends the level with the
    /// fail screen or, mid-level, makes the same task current again.
    /// </summary>
    void CheckMissionComplete(bool complete)
    {
        isTaskFail = !complete;
        if (AllLevels[Constants.newLevelOrder].NumberOfTask == taskNumber && !isMissionCompleted)
        {
            transform.FindChild(string.Empty);
            if (GameObject.FindWithTag("MenuBar"))
            {
                _Debug.LogError("Disable Canvas groupr ... ");
                var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                canvas.alpha = 0;
                canvas.interactable = false;
                canvas.blocksRaycasts = false;
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam != null)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.localEulerAngles;
            }
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

            isMissionCompleted = true;

            // Only a successful last task saves the next level and plays the completion effects.
            if (complete)
            {
                Invoke("MissionCompleteDisplay", 4f);
                SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);
                FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            }
            else
            {
                Invoke("MissionFailedDisplay", 4f);
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELFAIL);
            }
            return;
        }
        else
        {
            // A mid-level failure with the panel on schedules the fail screen, and stepping
            // taskNumber back makes the failed task current again.
            if (!complete && ShowTaskFailPanel)
            {
                Invoke("MissionFailedDisplay", 4f);
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.localEulerAngles;
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELFAIL);
                taskNumber--;
            }
            else
            {
                if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam != null)
                {
                    CamShow.enabled = true;
                    CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.position;
                    CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam.localEulerAngles;
					if (GameObject.FindWithTag("MenuBar"))
					{
						_Debug.LogError("Disable Canvas groupr ... ");
						var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
						canvas.alpha = 0;
						canvas.interactable = false;
						canvas.blocksRaycasts = false;
					}
                }
                // Otherwise, including a failure with the panel off, play moves on to the next
                // task.
                Invoke("ShowNextTask", 3f);
            }
            return;
        }
    }

    /// <summary>
    /// Also runnable from the component's context menu in the editor; it turns the camera off and
    /// spawns the current task's prefab afresh.
    /// </summary>
    [ContextMenu("Restart Current")]
    public void RestartCurrentTask()
    {
        CamShow.enabled = false;
        if (currentTask)
        {
            Destroy(currentTask);
        }
        // Unlike ShowMission, this keeps the prefab's own position and rotation.
        currentTask = Instantiate(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskPrefab);
    }

    /// <summary>
    /// Reached through Invoke after a finished task; once the next task is shown, the player's
    /// InteractionManager is told a new task has started.
    /// </summary>
    void ShowNextTask()
    {
        ShowMission(true);

        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            player.GetComponent<InteractionManager>().DestroyOnNewTask();
        }
    }

    /// <summary>
    /// Invoked by name after a four-second delay, so the end view is seen first.
    /// </summary>
    void MissionCompleteDisplay()
    {
		SingeltonBase<GameManager>.Instance.LevelComplete();
    }
    void MissionFailedDisplay()
    {
		SingeltonBase<GameManager>.Instance.LevelFail();
    }

    /// <summary>
    /// Advances the cursor before checking, so the check sees the count of finished tasks.
    /// </summary>
    public void TaskComplete()
    {
        taskNumber += 1;
        CheckMissionComplete();
        _Debug.LogError("task Complete .. ");
    }

    public void TaskComplete(bool complete)
    {
        taskNumber += 1;
        CheckMissionComplete(complete);
    }

    /// <summary>
    /// Does nothing when no task object exists, as on the first ShowMission; otherwise it also
    /// hides the intro camera and shows the menu bar.
    /// </summary>
    void ResetAll()
    {
        if (currentTask)
        {
            Destroy(currentTask.gameObject);
            CamShow.enabled = false;
            if (GameObject.FindWithTag("MenuBar"))
            {
                _Debug.LogError("Enable Canvas groupr ... ");
                var canvas = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                canvas.alpha = 1;
                canvas.interactable = true;
                canvas.blocksRaycasts = true;
            }
        }
    }

    /// <summary>
    /// For each task of the current level, rebuilds CamPosition and sets finalCam from the prefab's
    /// children; clearing first keeps repeated calls from adding the same anchors twice.
    /// </summary>
    private void FillAlldata()
    {
        for (int i = 0; i < AllLevels[Constants.newLevelOrder].LevelTask.Length; i++)
        {
            AllLevels[Constants.newLevelOrder].LevelTask[i].CamPosition.Clear();
            if (AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition1"))
            {
                AllLevels[Constants.newLevelOrder].LevelTask[i].CamPosition.Add(AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition1").transform);
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition2"))
            {
                AllLevels[Constants.newLevelOrder].LevelTask[i].CamPosition.Add(AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition2").transform);
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition3"))
            {
                AllLevels[Constants.newLevelOrder].LevelTask[i].CamPosition.Add(AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition3").transform);
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("finalCam"))
            {
                AllLevels[Constants.newLevelOrder].LevelTask[i].finalCam = AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("finalCam").transform;
            }
            else
            {
                // Without a finalCam child, the first tour anchor doubles as the end view.
                AllLevels[Constants.newLevelOrder].LevelTask[i].finalCam = AllLevels[Constants.newLevelOrder].LevelTask[i].TaskPrefab.transform.FindChild("CamPosition1").transform;
            }
        }
    }
}
