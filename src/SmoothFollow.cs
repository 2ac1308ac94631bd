/*
 * A third-person camera that trails a target tagged Plane. Each LateUpdate it swings toward the
 * target's yaw plus angleOffset, eases its height, stands distance × distanceScale behind the
 * target and looks at it. Named SmoothFollowData presets in cameraList can be looked up, replaced,
 * or copied into the live fields by ChangeCameraByName. A child named AnchorPoint takes the
 * position and rotation offsets, eased each frame unless UpdateCamera is asked to snap.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SmoothFollowData
{
	//摄像机Rotation的转移过渡速度
	public float rotationDamping;

	//摄像机heigh的转移过渡速度
	public float heightDamping;

	//离主角的旋转y轴偏移量
	public float angleOffset;

	//相机坐标偏移 
	public Vector3 positionOffset;

	//相机旋转角度偏移
	public Vector3 rotationOffset;

	//是否开启射线检测墙壁
	public bool isDetectWall;
	/// <summary>
	/// name is the key that ReturnCamera, FreashCameraData and ChangeCameraByName match against.
	/// </summary>
	public string name = "Camera";
	public float distance = 10.0f;
	public float height = 5.0f;
	public float distanceScale = 1.0f;
}

//第三人称摄像机
public class SmoothFollow : MonoBehaviour
{
	[SerializeField]
	public Transform target;

	//摄像机Rotation的转移过渡速度
	[SerializeField]
	public float rotationDamping;

	//摄像机heigh的转移过渡速度
	[SerializeField]
	public float heightDamping;

	//离主角的旋转y轴偏移量
	[SerializeField]
	public float angleOffset;

	//相机坐标偏移 
	public Vector3 positionOffset;

	//相机旋转角度偏移
	public Vector3 rotationOffset;

	//是否开启射线检测墙壁
	public bool isDetectWall;

	//相机挂载点
	private Transform AnchorPoint;

	private SmoothFollowData sfdsave;

	public List<SmoothFollowData> cameraList = new List<SmoothFollowData>();
	public string cameraName = "Camera1";
	//离主角距离
	[SerializeField]
	public float distance = 10.0f;


	//主角到摄像机的高度
	[SerializeField]
	public float height = 5.0f;


	//距离的缩放系数
	[SerializeField]
	public float distanceScale = 1.0f;

	void Awake()
	{
	}

	void Start ()
	{
		//找到跟随目标
		target = GameObject.FindGameObjectWithTag("Plane").transform;
	}

	public SmoothFollowData ReturnCamera(string getCameraName)
	{
		// Returns the first preset whose name matches exactly, or null when none does.
		for (int i = 0; i < cameraList.Count; i++)
		{
			if (cameraList[i].name == getCameraName)
			{
				return cameraList[i];
			}
		}
		return null;
	}

	public void FreashCameraData(string getCameraName, SmoothFollowData newData)
	{
		// Every preset with a matching name is replaced, not only the first, and an unknown name
		// changes nothing.
		for (int i = 0; i < cameraList.Count; i++)
		{
			if (cameraList[i].name == getCameraName)
			{
				cameraList[i] = newData;
			}
		}
	}

	void FadeChange()
	{
		// With no saved preset only the log runs, and the live settings stay as they are.
		if (sfdsave != null)
		{
			cameraName = sfdsave.name;
			distance = sfdsave.distance;
			height = sfdsave.height;
			heightDamping = sfdsave.heightDamping;
			rotationDamping = sfdsave.rotationDamping;
			distanceScale = sfdsave.distanceScale;
			angleOffset = sfdsave.angleOffset;
			positionOffset = sfdsave.positionOffset;
			rotationOffset = sfdsave.rotationOffset;
			isDetectWall = sfdsave.isDetectWall;
		}
		else
		{
			Debug.Log("没有这个名字的摄像头.");
		}
	}


	public void ChangeCameraByName(string getCameraName)
	{
		// Values are copied field by field, so later edits to the live fields do not write back to
		// the preset in cameraList.
		SmoothFollowData curData = ReturnCamera(getCameraName);

		if (curData != null)
		{
			cameraName = curData.name;
			distance = curData.distance;
			height = curData.height;
			heightDamping = curData.heightDamping;
			rotationDamping = curData.rotationDamping;
			distanceScale = curData.distanceScale;
			angleOffset = curData.angleOffset;
			positionOffset = curData.positionOffset;
			rotationOffset = curData.rotationOffset;
			isDetectWall = curData.isDetectWall;
		}
		else
		{
			Debug.Log("没有这个名字的摄像头.");
		}
	}

	public void UpdateCamera(bool ignoreTimedeltaTime = false)
	{
		// With no target, both the anchor and the camera are left untouched.
		if (!target)
		{
			return;
		}

		//应用挂载点偏移量
		if (AnchorPoint)
		{
			// Snapping applies the offsets at once; otherwise each frame closes 10 × deltaTime of
			// the gap, about a sixth at 60 fps.
			if (ignoreTimedeltaTime)
			{
				AnchorPoint.localPosition = positionOffset;
				AnchorPoint.localRotation = Quaternion.Euler(rotationOffset);
			}
			else
			{
				AnchorPoint.localPosition = Vector3.Lerp(AnchorPoint.localPosition, positionOffset, 10 * Time.deltaTime);
				AnchorPoint.localRotation = Quaternion.Lerp(AnchorPoint.localRotation, Quaternion.Euler(rotationOffset), 10 * Time.deltaTime);
			}
		}
		else
		{
			// The first call only finds the anchor, so the offsets take effect from the next call.
			AnchorPoint = transform.FindChild("AnchorPoint").transform;
		}

		//欧拉旋转
		float wantedRotationAngle = target.eulerAngles.y + angleOffset;
		// Example: a target at y 2 with height 5 and distanceScale 1.2 gives a wanted height of 2
		// + 6 = 8.
		float wantedHeight = target.position.y + height * distanceScale;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		if (ignoreTimedeltaTime)
		{
			currentRotationAngle = wantedRotationAngle;

		}
		else
		{
			// LerpAngle takes the short way round, so a move from 350 to 10 degrees turns 20
			// degrees, not 340.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		}


		// Height is eased the same way. The camera is then set behind the target along the eased
		// yaw at distance × distanceScale, and its y is replaced by the eased height, so height
		// and distance act independently.
		if (ignoreTimedeltaTime)
		{
			currentHeight = wantedHeight;

		}
		else
		{
			//更新摄像机的高度
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		}


		//根据目标的当前位置计算摄像机的当前位置
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);


		//移动摄像机当前位置到目标的位置
		transform.position = target.position;

		//移动摄像机的距离
		transform.position -= currentRotation * Vector3.forward * distance * distanceScale;

		//更新摄像头的高度
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		//摄像机看向目标
		transform.LookAt(target);


	}

	// Update is called once per frame
	void LateUpdate()
	{
		// Running in LateUpdate places the camera after moves made in Update during the same
		// frame.
		UpdateCamera();
	}
}
