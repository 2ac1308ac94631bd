/*
 * Swings this object's local yaw back and forth between 220 and 300 degrees at speed degrees per
 * second, starting from a random angle.
 */
using UnityEngine;

public class AutoLan : MonoBehaviour {

	float angle=220;
	int dir=1;
	public float speed=20;

	void Start () {
	angle=Random.Range(220,300);
	}

	void Update () {
		transform.localRotation=Quaternion.Euler(new Vector3(0,angle,0));
		if(angle<220){
			dir=1;
			angle=220;
		}
		if(angle>300){
			dir=-1;
			angle=300;
		}
		angle+=dir*speed*Time.deltaTime;
	}
}
