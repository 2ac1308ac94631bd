using UnityEngine;

public class MoreGameBtn : MonoBehaviour {

	public Vector3 initPos;
	private bool flag;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(flag)
		{
			return;
		}
		// Polls every frame until ads are removed, then moves once to initPos; the flag stops
		// further PlayerPrefs reads.
		if(PlayerPrefs.GetInt("removeAdsStr",0) == 1)
		{
			flag = true;
			transform.localPosition = initPos;
		}

	}
}
