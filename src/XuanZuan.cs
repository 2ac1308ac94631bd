/*
 * Runs a scripted round trip along a spline. ForwardCar takes control away and starts the follower
 * and the wheel spin. Update stops the car at the far end, sets shovel.dir to 3 and reparents the
 * rubbish under the car. Shou and BackCar then run on timers to set shovel.dir to -3 and restart
 * the follower, and CanControll returns control.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using Holoville.HOTween;
public class XuanZuan : MonoBehaviour {
	public FollowSpline aa;
	public GameObject[] wheels;
	public Shovels shovel;
	public static XuanZuan instance;
	public GameObject rubbish;
	public GameObject trueParkingSpace02;
	public GameObject trueParkingSpace01;
	bool flag;
	bool isForward;
	bool isBack;
	public bool isActive;
	float oldSpeed=0.2f;
	void Start () {
		instance=this;
		trueParkingSpace01.transform.localScale = Vector3.zero;
	}
	
	void Update () {
		if(!isActive){
			aa.Speed=0;
			return;
		}
		// The isForward flag makes this arrival step run once. Counting from arrival, Shou runs at
		// 3.5 seconds, BackCar at 7 and CanControll at 8.5.
		if(!isForward&&aa.CurrentTF>=0.99f){
			isForward=true;
			isActive =false;
			shovel.dir=3;
			for(int wheelCount=wheels.Length,j=0;j<wheelCount;j++){
				wheels[j].transform.localEulerAngles=new Vector3(0,0,90);
				HOTween.Kill(wheels[j].transform);
			}
			rubbish.transform.parent=UI_Game.instance.carTarget.gameObject.transform;
			BoxCollider[] boxs=rubbish.GetComponentsInChildren<BoxCollider>();
			int boxCount=boxs.Length;
			if(boxCount>0){
				for(int i=0;i<boxCount;i++){
					boxs[i].material.dynamicFriction=0.1f;
				}
			}
			Invoke("Shou",3.5f);
		}
		// The return leg ends when CurrentTF falls to 0.1 or below; parking space 02 is then
		// destroyed and the follower stops.
		if(isForward&&!isBack&&aa.CurrentTF<=0.1f){
			for(int wheelCount=wheels.Length,j=0;j<wheelCount;j++){
				HOTween.Kill(wheels[j].transform);
			}
			Destroy(trueParkingSpace02);
			isBack=false;
			isActive=false;
		}
	}
	void Shou(){
		BoxCollider[] boxs=rubbish.GetComponentsInChildren<BoxCollider>();
		int boxCount=boxs.Length;
		if(boxCount>0){
			for(int i=0;i<boxCount;i++){
				boxs[i].material.dynamicFriction=0.5f;
			}
		}
		shovel.dir=-3;
		Invoke("BackCar",3.5f);
	}
	void CanControll(){
		Arrow.instanse.target =  GameObject.Find("ConstructionPos02").transform;
		// This moves the found ConstructionPos02 object itself to local (0, 4, 0).
		Arrow.instanse.target.localPosition=new Vector3(0,4,0);
		UI_Game.instance.sf.ChangeCameraByName(UI_Game.instance.oldCameraName);
		trueParkingSpace01.transform.localScale = Vector3.one;
		MyGameManager.GetInstance().isCanControll=true;
	}
	public void ForwardCar(){
		UI_Game.instance.sf.ChangeCameraByName("Camera1");
		MyGameManager.GetInstance().isCanControll=false;
		aa.Speed=oldSpeed;
		isActive=true;
		for(int wheelCount=wheels.Length,j=0;j<wheelCount;j++){
			// Each wheel turns 180 degrees about local x every 1.5 seconds and loops without end
			// until the tween is killed.
			HOTween.To(wheels[j].transform,1.5f, new TweenParms().Prop("localRotation",new Vector3(180,0,0),true).Loops(-1,LoopType.Incremental).Ease(EaseType.Linear)); 
		}
	}
	public void BackCar(){
		aa.Speed=oldSpeed;
		isActive=true;
		for(int wheelCount=wheels.Length,j=0;j<wheelCount;j++){
			wheels[j].transform.localEulerAngles=new Vector3(0,0,90);
			HOTween.Kill(wheels[j].transform);
			HOTween.To(wheels[j].transform,1.5f, new TweenParms().Prop("localRotation",new Vector3(-180,0,0),true).Loops(-1,LoopType.Incremental).Ease(EaseType.Linear)); 
		}
		Invoke("CanControll",1.5f);
	}
}
