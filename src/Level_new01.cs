/*
 * Drives one level-select button. It reads its level number from the object name, shows earned
 * stars and a lock from PlayerPrefs, and subscribes a click handler only for unlocked levels. A
 * click stores the level in MyGameManager and starts the loading scene.
 */
using UnityEngine;

public class Level_new01 : MonoBehaviour {
	public GameObject lockObj;
	public tk2dTextMesh levelIndexText;
	private int levelIndex;

	public GameObject[] gainStars;

	private tk2dUIItem item;

	public BoxCollider bg;
	private bool isHaveBtnEvent;
	// Use this for initialization
	void Awake () {
		string objName = this.gameObject.name;
		// The last two characters of the name are the number, so a name ending in "07" gives 7; a
		// non-numeric suffix throws.
		levelIndex = int.Parse(objName.Substring(objName.Length - 2));
		levelIndexText.text = levelIndex.ToString ();
		item = this.gameObject.GetComponent<tk2dUIItem> ();
		bg = GameObject.Find ("bg").GetComponent<BoxCollider> ();
	}

	void Start (){
		ShowGainStar ();
		ShowLockSp ();
	}
	// Update is called once per frame
	void Update () {
		
	}

	private void ShowLockSp (){
		if (levelIndex == 1) {
			lockObj.transform.localScale = Vector3.zero;
			return;
		} else {
			int level = PlayerPrefs.GetInt ("level", 0);
			// The saved "level" value acts as the highest unlocked index; level 1 is open
			// regardless.
			if (level >= levelIndex) {
				lockObj.transform.localScale = Vector3.zero;
			} else {
				lockObj.transform.localScale = Vector3.one;
				levelIndexText.transform.localScale = Vector3.zero;
			}
		}
	}

	private void ShowGainStar(){
		int gainStarNum = PlayerPrefs.GetInt ("levelGainStar" + levelIndex, 0);
		// Stars are hidden from the top down, so a count of 1 hides stars two and three; three or
		// more leaves all shown.
		switch (gainStarNum) {
		case 0:
			gainStars[0].transform.localScale = Vector3.zero;
			gainStars[1].transform.localScale = Vector3.zero;
			gainStars[2].transform.localScale = Vector3.zero;
			break;
		case 1:
			gainStars[1].transform.localScale = Vector3.zero;
			gainStars[2].transform.localScale = Vector3.zero;
			break;
		case 2:
			gainStars[2].transform.localScale = Vector3.zero;
			break;
		default:
			break;
		}
	}

	private void PressLevelBtn (){
		item.enabled = false;
		MyGameManager.GetInstance ().curLevel = levelIndex;
		GameObject.FindGameObjectWithTag("notTouch").transform.localScale = Vector3.one;
		SelectCars.instance.isMove = true;
		MyGameManager.GetInstance ().GotoLoadingScene();
		bg.enabled = true;
	}
	
	void OnEnable (){
		if (levelIndex == 1) {
			item.OnClick += PressLevelBtn;
			isHaveBtnEvent = true;
		} else {
			int level = PlayerPrefs.GetInt ("level", 0);
			if (level >= levelIndex) {
				item.OnClick += PressLevelBtn;
				isHaveBtnEvent = true;
			}
		}
	}
	
	void OnDisable (){
		// Locked levels never subscribed in OnEnable, so only a subscribed handler is removed.
		if (isHaveBtnEvent) {
			item.OnClick -= PressLevelBtn;
		}
	}
}
