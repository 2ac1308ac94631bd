// Stand-in for the tk2d 2D toolkit (not here): the older tk2dButton. The host holds and lifts it as
// a player's finger would; it fires ButtonDownEvent and ButtonUpEvent with itself. A disabled
// button, or one on an inactive object, ignores presses.
using System;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public event Action<tk2dButton> ButtonDownEvent;
	public event Action<tk2dButton> ButtonUpEvent;

	bool isPressed;

	/// <summary>Host: the finger goes down and stays.</summary>
	public void Down()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		isPressed = true;
		if (ButtonDownEvent != null) ButtonDownEvent(this);
	}

	/// <summary>Host: the held finger is lifted.</summary>
	public void Up()
	{
		if (!isPressed)
		{
			return;
		}
		isPressed = false;
		if (ButtonUpEvent != null) ButtonUpEvent(this);
	}
}
