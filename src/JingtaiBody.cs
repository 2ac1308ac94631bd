/*
 * Plays a hit sound on every collision. When the other object is tagged Car or named Carrier and
 * the game has not ended, it runs the lose sequence, with no one-hit latch.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour {

	public AudioSource hitSound;

	void OnCollisionEnter(Collision collision)
	{
		MySoundManager.GetInstance().PlaySound("carHit");
		if (collision.gameObject.tag == "Car" || collision.gameObject.name == "Carrier") {
			Debug.Log("lose");
			if (!MyGameManager.GetInstance().isLose && !MyGameManager.GetInstance().isWin)
			{
				MySoundManager.GetInstance().PlaySound("lose");
				MySoundManager.GetInstance().StopBgm();
				MyGameManager.GetInstance().isLose = true;
				MyGameManager.GetInstance().SliderTouchIsActive = false;
				GameObject.Instantiate(Resources.Load("UI_Lose"));
				UI_Game.instance.ToogleJoystick(false);
				
			}
		}
	}
}
