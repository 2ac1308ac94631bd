using UnityEngine;

/// <summary>
/// The loader's shovel (tag "shovels"): while active, dir turns it about z within its limits
/// (-1/1 by the keys, 2 when dumping, 3 and -3 on the spline drive), and the linked shafts follow.
/// </summary>
public class Shovels : MonoBehaviour {
	// 35 degrees per second, the rate the shovel slider moves it.
	public float speed = 35.0f;
	// Angles as the slider reads them: its top (Value 0) is 100.
	public float maxRotation_z = 100.0f;
	public float minRotation_z;
	public int dir = -1;
	public bool isActive;
	//顶部动臂1，它的位置标记和朝向目标
	public Transform connectingShaft_1;
	public Transform connectingShaft_1_Pos;
	public Transform connectingShaft_1_lookat;
	//顶部动臂2，随铲子转动
	public Transform connectingShaft_2;
	private Transform mTransform;
	// Use this for initialization
	void Start () {
		mTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		float startVal = AngleZ ();
		if (isActive) {
			mTransform.localEulerAngles = new Vector3 (mTransform.localEulerAngles.x, mTransform.localEulerAngles.y, Mathf.Clamp (startVal + speed * Time.deltaTime * dir, minRotation_z, maxRotation_z));
		}
		float endVal = AngleZ ();
		// Shaft 2 turns back 0.6 of the shovel's change; shaft 1 is pinned to its mount and aimed.
		connectingShaft_2.localEulerAngles = new Vector3 (connectingShaft_2.localEulerAngles.x - (endVal - startVal) * .6f, 0f, 0f);
		connectingShaft_1.position = connectingShaft_1_Pos.position;
		connectingShaft_1.LookAt (connectingShaft_1_lookat);
	}

	// Euler angles read back in 0..360; 180 or more is shifted negative, e.g. 350 becomes -10.
	float AngleZ () {
		float z = mTransform.localEulerAngles.z;
		return z >= 180 ? z - 360 : z;
	}
}
