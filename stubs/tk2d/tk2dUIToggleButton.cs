// Stand-in for the tk2d 2D UI toolkit (not here): a toggle button. A click on its item flips IsOn;
// any change of IsOn (click or code) shows onStateGO or offStateGO, fires OnToggle and sends the
// toggle message to messageTarget with the toggle as the argument.
using System;
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	public tk2dUIItem uiItem;
	public GameObject onStateGO;
	public GameObject offStateGO;
	public GameObject messageTarget;
	public string toggleMessage = "";
	public bool isOn;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value)
			{
				return;
			}
			isOn = value;
			ShowState();
			if (OnToggle != null) OnToggle(this);
			if (messageTarget && !string.IsNullOrEmpty(toggleMessage))
			{
				messageTarget.SendMessage(toggleMessage, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnEnable()
	{
		if (!uiItem)
		{
			uiItem = GetComponent<tk2dUIItem>();
		}
		uiItem.OnClick += Click;
		ShowState();
	}

	void OnDisable()
	{
		uiItem.OnClick -= Click;
	}

	void Click()
	{
		IsOn = !isOn;
	}

	void ShowState()
	{
		if (onStateGO) onStateGO.SetActive(isOn);
		if (offStateGO) offStateGO.SetActive(!isOn);
	}
}
