/*
 * Ends the level as a loss the first time a car-tagged object, or one named Carrier, hits this
 * body: it plays sounds, stops the music, shows the lose UI and hides the joystick.
 */
using UnityEngine;

public class DongtaiBody : MonoBehaviour {

	public AudioSource hitSound;

	private bool hasHit;

	void OnCollisionEnter(Collision collision)
	{
		// hasHit is only ever set to true, so only the first matching collision plays the hit
		// sound and later ones are ignored.
		if (!hasHit) {
			if (collision.gameObject.tag == "Car" || collision.gameObject.name == "Carrier") {
				MySoundManager.GetInstance().PlaySound("carHit_move");
				Debug.Log("lose");
				hasHit = true;
				// Skips the lose sequence if the game has already been won or lost.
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
}
