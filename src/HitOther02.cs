/*
 * Treats a collision with anything not tagged Limit or Ground as a crash: it plays a hit sound,
 * calls DestoryAc and schedules the lose screen three seconds later, unless the game is already
 * won.
 */
using UnityEngine;

public class HitOther02 : MonoBehaviour {
	private bool isHit;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision collision){
		if (MyGameManager.GetInstance ().isWin || isHit) {
			return;
		}
		if (collision.gameObject.tag == "Limit") {
			return;
		}
		//此处判断撞到地面的不算
		if (collision.gameObject.tag != "Ground") {
			Debug.Log (collision.gameObject.tag);
			MySoundManager.GetInstance ().PlaySound ("carHit");
			// isHit ignores further crashes for one second until ActiveHit clears it.
			if (!isHit) {
				isHit = true;
				Invoke ("ActiveHit", 1.0f);
			}
			gameObject.GetComponent<Helicopter>().DestoryAc();
			Invoke ("ShowLose", 3.0f);
		}
	}

	private void ShowLose (){
		// Checked again when the call fires, so a win or loss during the delay suppresses this
		// screen.
		if (!MyGameManager.GetInstance ().isLose && !MyGameManager.GetInstance ().isWin) {
			MySoundManager.GetInstance ().PlaySound ("lose");
			MySoundManager.GetInstance().StopBgm();
			MyGameManager.GetInstance ().isLose = true;
			MyGameManager.GetInstance().SliderTouchIsActive = false;
			Instantiate (Resources.Load ("UI_Lose"));
		}
	}

	private void ActiveHit (){
		isHit = false;
	}
}
