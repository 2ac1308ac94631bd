using UnityEngine;

public class AirAndAlt : MonoBehaviour {

	public tk2dTextMesh airSpeed;

	public tk2dTextMesh altitude;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed times 100, truncated: 0.5 units/s reads "50M/H".
		airSpeed.text = (int)(Vector3.Magnitude(UI_Game.instance.helicopter.GetComponent<Rigidbody>().velocity) * 100)+ "M/H";
		// Height doubled, truncated: y of 3.7 reads "7M".
		altitude.text = (int)(UI_Game.instance.helicopter.mTransform.position.y*2) + "M";
	}
}
