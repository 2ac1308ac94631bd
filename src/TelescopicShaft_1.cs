using UnityEngine;

/// <summary>
/// Each frame the cylinder and the shaft aim at each other, then the shaft is pinned to its mount.
/// </summary>
public class TelescopicShaft_1 : MonoBehaviour
{
		//连接 油缸
	public Transform hydraulicArm_1;
	private Transform mTransform;
		//油缸1连接 伸缩轴1位置标记
	public Transform telescopicShaft_1Pos;

	// Use this for initialization
	void Awake ()
	{
		mTransform = gameObject.transform;
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		mTransform.LookAt (hydraulicArm_1.position);
		hydraulicArm_1.LookAt (mTransform.position);
		// The position is set after LookAt, so this frame's aim uses last frame's position.
		mTransform.position = telescopicShaft_1Pos.position;
	}
}
