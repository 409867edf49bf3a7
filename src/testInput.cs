/*
 * Blinks the renderer's texture by showing charTexture[1] for 0.05 s every 2 s, then
 * charTexture[0], repeating; this needs two textures.
 */
using UnityEngine;

public class testInput : MonoBehaviour {
	public Texture[] charTexture;
	// Use this for initialization
	void Start () {
		Invoke("Close", 2f);
	}
	void Close()
	{
		GetComponent<Renderer>().material.mainTexture=charTexture[1];
		Invoke("Open", 0.05f);
	}
	void Open()
	{
		GetComponent<Renderer>().material.mainTexture=charTexture[0];
		Invoke("Close", 2f);
	}
}
