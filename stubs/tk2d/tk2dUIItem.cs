// Stand-in for the tk2d 2D UI toolkit (not here): a tappable UI item. The host presses it as a
// player's tap would; it fires its events and sends the messages the scene named to messageTarget,
// with the item as the argument. A disabled item, or one on an inactive object, ignores presses.
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject messageTarget;
	public string downMessage = "";
	public string upMessage = "";
	public string clickMessage = "";
	public string releaseMessage = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	bool isPressed;

	/// <summary>The finger holding the item: the first touch, or the mouse without touches.</summary>
	public tk2dUITouch Touch
	{
		get
		{
			tk2dUITouch t;
			t.position = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
			return t;
		}
	}

	/// <summary>Host: a full tap (down, then up, click and release).</summary>
	public void Press()
	{
		Down();
		Up();
	}

	/// <summary>Host: the finger goes down on the item and stays.</summary>
	public void Down()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		isPressed = true;
		if (OnDown != null) OnDown();
		Send(downMessage);
	}

	/// <summary>Host: the held finger is lifted over the item: up, click, release.</summary>
	public void Up()
	{
		if (!isPressed || !enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		isPressed = false;
		if (OnUp != null) OnUp();
		Send(upMessage);
		if (OnClick != null) OnClick();
		Send(clickMessage);
		Send(releaseMessage);
	}

	void Send(string method)
	{
		if (messageTarget && !string.IsNullOrEmpty(method))
		{
			messageTarget.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
