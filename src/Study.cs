using UnityEngine;

/// <summary>
/// Level-1 tutorial: shows its hints one at a time. The countdown waits (isStudy) until the first
/// up/down press; UI_Game then moves the hints on as the player presses and holds the controls.
/// </summary>
public class Study : MonoBehaviour {
	public static Study instance;
	//教程提示，按顺序排列
	public GameObject[] studys;
	//下次按上升下降键时关闭当前提示
	[HideInInspector]
	public bool flag;
	//下次按上升下降键时显示下一个提示
	[HideInInspector]
	public bool flag02;
	int index;

	void Awake () {
		instance = this;
	}

	void Start () {
		if (MyGameManager.GetInstance ().curLevel == 1) {
			MyGameManager.GetInstance ().isStudy = true;
			Show (0);
		}
	}

	// Closes the hint that is showing.
	public void Test () {
		studys [index].SetActive (false);
	}

	// After the first press: the hint on holding the control.
	public void ShowSecondStudy () {
		index = 1;
		Show (index);
	}

	// The control was held long enough: the second hint goes and the one after it is current.
	public void CancelShowSecondStudy () {
		studys [1].SetActive (false);
		index = 2;
	}

	// Shows the current hint; the next press moves on to the following hint, or closes the last one.
	public void ShowCurrentStudy () {
		Show (index);
		if (index < studys.Length - 1) {
			flag02 = true;
		} else if (index == studys.Length - 1) {
			flag = true;
		}
	}

	void Show (int n) {
		for (int i = 0; i < studys.Length; i++) {
			studys [i].SetActive (i == n);
		}
	}

	public void PressNextBtn () {
		Test ();
		index++;
		ShowCurrentStudy ();
	}
}
