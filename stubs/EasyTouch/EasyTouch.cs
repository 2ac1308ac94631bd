// Stand-in for the EasyTouch input package (not here): EasyTouch holds whether touch input is on;
// EasyJoystick holds its colours (nothing is drawn) and is reached through instance.
using UnityEngine;

public static class EasyTouch
{
	/// <summary>Whether touch input is on, as the game last set it.</summary>
	public static bool Enabled = true;

	static EasyTouch()
	{
		EngineHost.Resetting += () => Enabled = true;
	}

	public static void SetEnabled(bool enable)
	{
		Enabled = enable;
	}
}

public class EasyJoystick : MonoBehaviour
{
	/// <summary>The joystick that woke last.</summary>
	public static EasyJoystick instance;
	public Color areaColor = Color.white;
	public Color touchColor = Color.white;

	static EasyJoystick()
	{
		EngineHost.Resetting += () => instance = null;
	}

	void Awake()
	{
		instance = this;
	}
}
