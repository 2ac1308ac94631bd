using UnityEngine;

/// <summary>
/// Places a visual wheel on its WheelCollider each frame. A downward ray finds the ground so the
/// wheel rests one radius above the hit point; if nothing is hit, the wheel hangs at full
/// suspension.
/// </summary>
public class wheelbang : MonoBehaviour
{
		
		float rotationValue;
		public WheelCollider CorrespondingCollider;
		// Use this for initialization
		void Start ()
    {
		}
	
		// Update is called once per frame
		void Update ()
    {
				RaycastHit hit;
				Vector3 wheelcenter = CorrespondingCollider.transform.TransformPoint (CorrespondingCollider.center);
				if (Physics.Raycast(wheelcenter,-CorrespondingCollider.transform.up,out hit,CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) {//在指定点向量中，如果给定射线与任意碰撞器相交返回true，可能有多个碰撞相交。
						transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;//hit.point射线产生命中的碰撞点
				} else {
						transform.position = wheelcenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;//悬挂状态
				}


				transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (rotationValue, CorrespondingCollider.steerAngle, 90);
				// Multiplying rpm by 6 gives degrees per second (360/60), so 100 rpm spins the
				// wheel 600 degrees a second.
				rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;//车轮驱动角度


		}
}
