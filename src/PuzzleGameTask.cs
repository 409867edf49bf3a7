using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PuzzleGameTask : MonoBehaviour
{
	void Start ()
	{

	}
	void Update ()
	{

	}
	public void StartChat ()
	{
		// The collider is disabled first so the trigger cannot start a second conversation while
		// this one runs.
		GetComponent<BoxCollider> ().enabled = false;
		// Both lines are queued at once; the 3.5 s delay on the reply and the 7 s Invoke keep the
		// two lines and the game launch in sequence.
		StartCoroutine (Chat ("Mom can you please help me solve this puzzle?", 0.0f));
		StartCoroutine (Chat ("No Problem Monica. Let's solve it together.", 3.5f));
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
		Invoke ("PlayGame", 7F);
	}

	IEnumerator Chat (string text, float time)
	{
		yield return new WaitForSeconds (time);
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, text);
	}

	void PlayGame ()
	{
		// Loads the puzzle prefab by Resources path, so it must stay under a Resources folder at
		// "Games/PuzzleGame".
		Instantiate (Resources.Load ("Games/PuzzleGame"));
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.PUZZLEGAMESOUND);
	}

	public void EndGame ()
	{
		// Called from outside when the puzzle finishes; the task is reported complete 7 s later,
		// after both closing lines.
		// The pause button hidden when the game was asked for comes back with the game closed.
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.pause, true);
		StartCoroutine (Chat ("Here you go Monica.", 0.0f));
		StartCoroutine (Chat ("Thanks Mom!", 3.5f));
		Invoke ("EndTask", 7F);
	}

	void EndTask ()
	{
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
