/*
 * Sets slider touch inactive while the attached tk2dUIItem is held down and active again on
 * release. The handlers are attached only if Awake found the item.
 */
using UnityEngine;

public class tk2dUIItemTool01 : MonoBehaviour {
	
	private tk2dUIItem uiItem;
	
	// Use this for initialization
	void Awake () {
		uiItem = gameObject.GetComponent<tk2dUIItem>();
	}
	
	void OnEnable () {
		if (uiItem)
		{
			uiItem.OnDown += PressDown;
			uiItem.OnUp += PressUp;
		}
	}
	
	void OnDisable () {
		if (uiItem)
		{
			uiItem.OnDown -= PressDown;
			uiItem.OnUp -= PressUp;
		}
	}
	
	void PressDown() {
		MyGameManager.GetInstance ().SliderTouchIsActive = false;
	}
	
	void PressUp() {
		MyGameManager.GetInstance ().SliderTouchIsActive = true;
	}
}
