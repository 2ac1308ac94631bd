/*
 * Once SetIn has been called and isGod is set, keeps the camera at godPoint's height, clamps its x
 * and z to within changeValue of godPoint, and aims it at target in each LateUpdate, after objects
 * have moved.
 */
using UnityEngine;
public class CameraFollow : MonoBehaviour {
	public GameObject target;
	public GameObject godPoint;
	private bool hasPoint;
	public bool isGod;
	public void SetIn(){
		hasPoint=true;
	}
	public float changeValue=1;
	void Start () {
	}

	void LateUpdate () {
		if(hasPoint&&isGod){
			Vector3 pos=Vector3.zero;
			pos.y=godPoint.transform.position.y;
			pos.x=transform.position.x;
			pos.z=transform.position.z;
			// Example: godPoint x 10, changeValue 1 and camera x 12.5 give 11, while camera x 10.4
			// stays unchanged.
			if (transform.position.x - godPoint.transform.position.x > changeValue) {
				pos.x = godPoint.transform.position.x + changeValue;
			}
			if (transform.position.x - godPoint.transform.position.x < -changeValue) {
				pos.x = godPoint.transform.position.x - changeValue;	
			}	
			if (transform.position.z - godPoint.transform.position.z > changeValue) {
				pos.z = godPoint.transform.position.z + changeValue;
			}
			if (transform.position.z - godPoint.transform.position.z < -changeValue) {
				pos.z = godPoint.transform.position.z - changeValue;	
			}
			
			transform.position=pos;
			transform.LookAt(target.transform);
		}
	}

}
