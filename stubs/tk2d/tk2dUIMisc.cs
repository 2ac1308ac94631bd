// Stand-in for the tk2d 2D UI toolkit (not here): scrollbar, UI manager and UI audio manager, plain
// and holding state.
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;

	/// <summary>Thumb position from 0 to 1; the host sets it as a player's drag would.</summary>
	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

/// <summary>The scene's UI root; the game only keeps a reference to it.</summary>
public class tk2dUIManager : MonoBehaviour
{
}

public class tk2dUIAudioManager : MonoBehaviour
{
	static tk2dUIAudioManager instance;

	public bool soundOn = true;

	public static tk2dUIAudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("tk2dUIAudioManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<tk2dUIAudioManager>();
			}
			return instance;
		}
	}

	public void SetSound(bool isOn)
	{
		soundOn = isOn;
	}
}
