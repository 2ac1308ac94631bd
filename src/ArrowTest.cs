using UnityEngine;

public class ArrowTest : MonoBehaviour {
	private Transform mTransform;
	private Vector3 oldPos;
	// Use this for initialization
	void Start () {
		mTransform=transform;
		oldPos=mTransform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// LateUpdate reads the helicopter's height after this frame's movement; local x stays 0 and z
	/// 4.16.
	/// </summary>
	void LateUpdate () {
		mTransform.position=new Vector3(mTransform.position.x,UI_Game.instance.helicopter.mTransform.position.y,mTransform.position.z);
		mTransform.localPosition=new Vector3(0,mTransform.localPosition.y,4.16f);
	}

}
