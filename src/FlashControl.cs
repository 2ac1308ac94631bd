using UnityEngine;

/// <summary>
/// Blinks the renderer by counting frames, not seconds, so the blink rate follows the frame rate.
/// </summary>
public class FlashControl : MonoBehaviour {

	int frame = 5;
	public int FlashSpeed = 10;
	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () 
	{
		// With FlashSpeed 10, frame 0 hides the renderer and frame 5 shows it, which gives 5
		// frames off and 5 frames on.
		if(frame == 0)
		{
			gameObject.GetComponent<Renderer>().enabled = false;
		}
		else if(frame == FlashSpeed/2)
		{
			gameObject.GetComponent<Renderer>().enabled = true;

		}
		frame++;
		// Keeps frame in the range 0 to FlashSpeed-1. FlashSpeed must be positive, because zero makes
		// this a division by zero.
		frame %= FlashSpeed;
	}
}
