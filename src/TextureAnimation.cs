using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
	
	public Renderer rend;
	
	float offsetX = 1f;
	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The offset drops by 0.22 per second, scrolling the main texture horizontally. Y stays
		// fixed at 1.
		offsetX -= Time.deltaTime * 0.22f;
        rend.material.mainTextureOffset = new Vector2(offsetX, 1);
	}
}
