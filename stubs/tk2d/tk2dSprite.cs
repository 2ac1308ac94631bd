// Stand-in for the tk2d 2D toolkit (not here): sprite, text mesh and sprite animator. Nothing is
// drawn; each holds what the game set so a host can read it.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
	/// <summary>The sprite collection's names in id order, filled by the host as the scene did.</summary>
	public string[] spriteNames = new string[0];

	/// <summary>The id of the named sprite, -1 if the collection has no such name.</summary>
	public int GetSpriteIdByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>Applies the text to the mesh; there is no mesh here, the text is already held.</summary>
	public void Commit()
	{
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;
	public bool isPlaying;

	public void Play(string name)
	{
		clipName = name;
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}
}
