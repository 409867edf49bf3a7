/*
 * Runs the homework chat: two dialog lines at 0 s and 3.5 s, the solar system game loaded from
 * Resources at 7 s, and on EndGame two closing lines followed by quest completion at 7 s.
 */
using UnityEngine;
using System.Collections;

public class SolarSystemTask : MonoBehaviour
{
	void Start ()
	{

	}
	void Update ()
	{

	}
	public void StartChat ()
	{
		GetComponent<BoxCollider> ().enabled = false;
		StartCoroutine (Chat ("Mom can you please help me with my homework?", 0.0f));
		StartCoroutine (Chat ("Sure Chandler.", 3.5f));
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.UseButton, false);
		Invoke ("PlayGame", 7F);
	}

	/// <summary>
	/// Each call is its own coroutine, so both lines of a chat start in the same frame and each
	/// delay counts from that moment, not from the previous line.
	/// </summary>
	IEnumerator Chat (string text, float time)
	{
		yield return new WaitForSeconds (time);
		SingletonForScripts<TutorialManager>.Instance.DialogBox (true, text);
	}

	void PlayGame ()
	{
		Instantiate (Resources.Load ("Games/SolarSystem"));
		SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.SOLARSYSTEMSOUND);
	}

	public void EndGame ()
	{
		// The pause button hidden when the game was asked for comes back with the game closed.
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.pause, true);
		StartCoroutine (Chat ("Here you go Chandler.", 0.0f));
		StartCoroutine (Chat ("Thanks Mom!", 3.5f));
		Invoke ("EndTask", 7F);
	}

	void EndTask ()
	{
		FindObjectOfType<QuestSystem> ().TaskComplete ();
	}
}
