/*
 * Runs the pipe minigame's timer and progress bar. On start it hides the MenuBar canvas group and
 * counts the child pipes marked as path. Each frame it counts connected path pipes for the
 * progress fill. It ends as won when every pipe reports connected, or as lost when time runs out.
 * Either ending restores the menu bar after a delay, deactivates this object and passes the result
 * to FixPipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class PipeTaskCompletion : MonoBehaviour
{
    PipeObject[] pipeObjects;
    private int PathPipeCount;
    public Image timeFill;
    public Image progressFill;
    public float TotalTime = 3f;
    float timeRemain;
    bool endtask = false;

    public ParticleSystem WinParticles;
    void Start()
    {
        if (GameObject.FindWithTag("MenuBar")) {
            CanvasGroup CG = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            CG.alpha = 0;
            CG.interactable = false;
            CG.blocksRaycasts = false;
            // _Debug.LogError prints only while _Debug.EnableLogs is true.
            _Debug.LogError("Disable Canvas groupr ... ");
        }
		   
        // TotalTime is scaled in place, so the default 3 becomes 180, which timeRemain then loses
        // by Time.deltaTime each frame.
        TotalTime *= 60;
        timeRemain = TotalTime;
        pipeObjects = GetComponentsInChildren<PipeObject>();

        for (int i = 0; i < pipeObjects.Length; i++)
            if (pipeObjects[i].isPartOfPath)
                PathPipeCount++;
    }

    // Update is called once per frame
    void Update()
    {
        if (!endtask) {

            bool allConnected = true;
            int count = 0;
            for (int i = 0; i < pipeObjects.Length; i++) {
                {
                    // allConnected checks every pipe, but count includes only connected path
                    // pipes. For example, 3 of 4 path pipes connected shows 0.75.
                    if (!pipeObjects[i].isConnected)
                        allConnected = false;
                    else if (pipeObjects[i].isPartOfPath)
                        count++;
                }
            }
            if (progressFill)
                progressFill.fillAmount = count / (float)PathPipeCount;
            if (timeFill)
                timeFill.fillAmount = timeRemain / TotalTime;

            // The win check runs before the time check, so a puzzle completed on the last frame
            // still counts as won.
            if (allConnected) {
                endtask = true;
                EndMiniGame(true);
            } 
            else if (timeRemain <= 0) {
                endtask = true;
                EndMiniGame(false);
            }
            if (timeRemain > 0) {
                timeRemain -= Time.deltaTime;
            }
        } 

    }


void EndMiniGame(bool won)
{
	// Disabling the component stops Update, but the Invoke below still fires because Unity runs
	// invoked methods on disabled behaviours.
	this.enabled = false;
    if (won){
       // A win waits 4 seconds, giving WinParticles time to play; a loss waits 2.
       Invoke("EndWon",4f);
	    WinParticles.Play();
    }
	else{
        Invoke("EndLost",2f);
	    
    }
}

    void EndWon()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Enable Canvas groupr ... ");
            CanvasGroup CG = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            CG.alpha = 1;
            CG.interactable = true;
            CG.blocksRaycasts = true;
        }
        gameObject.SetActive(false);
        FindObjectOfType<FixPipe>().EndTaskWon();
    }

    /// <summary>
    /// Mirrors EndWon except for the result passed to FixPipe.
    /// </summary>
    void EndLost()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Enable Canvas groupr ... ");
            CanvasGroup CG = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            CG.alpha = 1;
            CG.interactable = true;
            CG.blocksRaycasts = true;
        }
        gameObject.SetActive(false);
        FindObjectOfType<FixPipe>().EndTaskLost();
    }
}
