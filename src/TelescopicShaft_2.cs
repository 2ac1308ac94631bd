/*
 * Each frame pins this shaft to a marker's position, aims it at lookatTarget and then adds a fixed
 * Euler rotation offset.
 */
using UnityEngine;

public class TelescopicShaft_2 : MonoBehaviour
{
		//伸缩轴2看向目标对象
	public Transform lookatTarget;
	private Transform  mTransform;
		//伸缩轴2位置标记
	public Transform postion;
	public GameObject car;
	public Vector3 offset;
	

	// Use this for initialization
	void Awake ()
	{
		mTransform = gameObject.transform;
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
		mTransform.position = postion.position;
		
		transform.LookAt (lookatTarget.position);
		// Rotate comes after LookAt, so offset is applied in local space on top of each frame's
		// aim.
		transform.Rotate (offset);
	}
}
