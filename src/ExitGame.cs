/*
 * Button handlers for the exit dialog: Yes quits, No destroys the dialog, and the more-games link
 * opens first and then destroys it.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		}
		public void Yes ()
		{
				Application.Quit ();
				Debug.Log ("Application.Quit ();");
		}
		public void No ()
		{
				Destroy (this.gameObject);
		}

		public void ShowMoreGame()
		{
            MoreGameButton.OpenMoreGames(false, "Exit Game");
				Destroy (this.gameObject);
		}
	
}
