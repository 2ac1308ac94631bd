/*
 * Records the object's starting local scale in Start, and defines coroutines that wait and log on
 * a deltaTime cadence, with loop starting a new flash every deltaTime seconds.
 */
using UnityEngine;
using System.Collections;

public class FlashControlScale : MonoBehaviour {

	int i = 5;
	public int flashSpeed = 10;

	public float scale = 0.8f;
	public float deltaTime = 0.5f;
	public Vector3 localScale;
	// Use this for initialization
	void Start () 
	{
		localScale = this.gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator loop()
	{
		while(true)
		{
			// loop does not wait for flash, and each flash lasts 2 * deltaTime, so runs overlap;
			// with 0.5 s, two run at once.
			yield return new WaitForSeconds(deltaTime*(1));
			Debug.Log("Loop");
			StartCoroutine(flash());
		}
	}
	IEnumerator flash()
	{
		Debug.Log("scale");
		yield return new WaitForSeconds (deltaTime);
		Debug.Log ("Local");
		yield return new WaitForSeconds (deltaTime);
	}
}
