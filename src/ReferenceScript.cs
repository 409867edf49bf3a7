/*
 * Holds a sprite array and looks sprites up by exact name, returning null when none matches.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour {

	public Sprite[] sprites;
	
	private void DestroyMainMenu()
	{
		Destroy(GameObject.FindWithTag("MainMenu"));
	}

	internal Sprite GetSprite(string name)
	{
		for (int i = 0; i < sprites.Length; i++)
		{
			if(sprites[i].name.Equals(name))
			{
				return sprites[i];
			}
		}
		return null;
	}
}
