/*
 * Makes this object follow the object tagged "Car". It alternates between the car's exact position
 * and a position raised by upOffset. The lowered state lasts downfreshInterval and the raised
 * state lasts upfreshInterval. Following stops while the game is stopped, won or over.
 */
using UnityEngine;

public class VehicleSmoothCameraControl : MonoBehaviour {
	public Transform target;
	public Transform root;  //主摄像机
	public float upOffset;
	public float upfreshInterval;
	public float downfreshInterval;

	public bool downFollowState;
	public float timeLeft;

	// Use this for initialization
	void Start () {
		// Overrides any root set in the inspector.
		root = transform;
		target = GameObject.FindGameObjectWithTag("Car").transform;

		timeLeft = downfreshInterval;
		downFollowState = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.isStop || GameData.isWin || GameData.isGameOver || target == null)
		{
			return;
		}
		
		timeLeft -= Time.deltaTime;
		if(timeLeft < 0)
		{
			if(downFollowState)
			{
				// The interval chosen here belongs to the state being switched to.
				timeLeft = upfreshInterval;
			}else{
				timeLeft = downfreshInterval;
			}
			
			downFollowState = !downFollowState;
		}
		
		if(!downFollowState) 
		{
			root.position = target.position + Vector3.up*upOffset;
		}else{
			
			root.position = target.position;
		}
		
	}
}
