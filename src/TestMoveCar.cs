/*
 * Keyboard driving for the car and its lift parts, active only while neither isCollectRubish nor
 * isOutRubish is set. The Horizontal and Vertical axes steer and drive the front wheel colliders.
 * Brakes, indicator lights and engine sound follow whether the front right wheel has motor torque.
 * R/F and T/G set the shovel and jib directions, and P starts the dump, which sets isOutRubish and
 * so ends this input. Start runs CollectRubish, which raises both parts.
 */
using UnityEngine;

public class TestMoveCar : MonoBehaviour
{
	//汽车数值临时变量
	public Car carTarget;
	//铲子组件
	public Shovels shovels;
	public CraneJib craneJib;
	//是否播放引擎声音
	bool isMotoSoundPlaying;
	//是否倒出垃圾
	[HideInInspector]
	public bool
		isOutRubish;
	//摄像机
	public GameObject camera; 
	//是否收集垃圾
	[HideInInspector]
	public bool isCollectRubish = true;
	
	private void Start ()
	{
		CollectRubish ();
		camera = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	
	private void Update ()
	{

		// isCollectRubish starts true, so this block does not run until it is set false.
		if (!isCollectRubish && !isOutRubish) {
			//左转右转
			carTarget.wfl.steerAngle = Input.GetAxis ("Horizontal") * carTarget.maxSteer;
			carTarget.wfr.steerAngle = Input.GetAxis ("Horizontal") * carTarget.maxSteer;
		
			//前进　后退
			carTarget.wfr.motorTorque = Input.GetAxis ("Vertical") * carTarget.maxMoto;
			carTarget.wfl.motorTorque = Input.GetAxis ("Vertical") * carTarget.maxMoto;
			//移动引擎声音
			if (Input.GetKeyDown (KeyCode.UpArrow) && !isMotoSoundPlaying) {
				carTarget.motoSound.Play ();
				isMotoSoundPlaying = true;
			}

		

			if (carTarget.leftLight != null) {
				// Both lights come on when the brake setting is exactly 100; while driving
				// forward, a steer past 5 degrees either way then lights only that side.
				if (carTarget.nowCarBreakToque == 100f) {
					carTarget.leftLight.enabled = true;
					carTarget.rightLight.enabled = true;
				} else {
					carTarget.leftLight.enabled = false;
					carTarget.rightLight.enabled = false;
				}

				if (carTarget.wfl.motorTorque > 0) {
					if (carTarget.wfl.steerAngle > 5) {
						carTarget.rightLight.enabled = true;
						carTarget.leftLight.enabled = false;

					} else if (carTarget.wfl.steerAngle < -5) {
						carTarget.rightLight.enabled = false;
						carTarget.leftLight.enabled = true;

					} 

				
				} 
			}


			// With no throttle, all four wheels brake at nowCarBreakToque and the sound fades by
			// 0.01 a frame, so a full volume of 1 takes about 100 frames to stop.
			if (carTarget.wfr.motorTorque == 0) {
			
				carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
				carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
				carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
				carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;
			
				if (carTarget.motoSound.pitch > 0.5f) {

					carTarget.motoSound.pitch -= 0.01f;
				}
			
				if (carTarget.motoSound.volume > 0.01f) {
					carTarget.motoSound.volume -= 0.01f;
				} else {
					carTarget.motoSound.volume = 0f;
					isMotoSoundPlaying = false;
					carTarget.motoSound.Stop ();
				}
			} else {
			
				carTarget.wfl.brakeTorque = 0;
				carTarget.wfr.brakeTorque = 0;
				carTarget.wbl.brakeTorque = 0;
				carTarget.wbr.brakeTorque = 0;

				// Pitch rises toward 0.95 and volume toward 1 by 0.01 a frame; because the check
				// comes before the add, pitch can end up to 0.01 past 0.95.
				if (carTarget.motoSound.pitch < 0.95f) {
						
					carTarget.motoSound.pitch += 0.01f;
				} 
			
				if (carTarget.motoSound.volume < 1f) {
					carTarget.motoSound.volume += 0.01f;
				}
			}
			//刹车
			if (Input.GetKey (KeyCode.Space)) {
				carTarget.wfr.brakeTorque = 100f;
				carTarget.wfl.brakeTorque = 100f;               
			}
			
			//升降铲铲子运动归位
			if (Input.GetKeyDown (KeyCode.R)) {
				// Here R/F drive the shovels and T/G the jib, the reverse of ControllerLoader's
				// keys, and only dir changes while isActive is left as it is.
				shovels.dir = -1;
			} else if (Input.GetKeyUp (KeyCode.R)) {
				shovels.dir = 0;
			}
			if (Input.GetKeyDown (KeyCode.F)) {
				shovels.dir = 1;
			} else if (Input.GetKeyUp (KeyCode.F)) {
				shovels.dir = 0;
			}
			
			//升降铲吊臂
			if (Input.GetKeyDown (KeyCode.T)) {
				craneJib.dir = -1;
			} else if (Input.GetKeyUp (KeyCode.T)) {
				craneJib.dir = 0;
			}
			if (Input.GetKeyDown (KeyCode.G)) {
				craneJib.dir = 1;
			} else if (Input.GetKeyUp (KeyCode.G)) {
				craneJib.dir = 0;
			}

			//倒垃圾动画

			if (Input.GetKeyDown (KeyCode.P)) {
				// Setting isOutRubish ends this input block from the next frame on, and the front
				// brakes hold the car for the dump.
				isOutRubish = true;
				carTarget.wfr.brakeTorque = 100f;
				carTarget.wfl.brakeTorque = 100f; 
				OutRubish ();			
			}


		}

		if (Time.frameCount % 50 == 0) {
			
			// 强制调用垃圾回收，这个函数会阻塞线程直到回收完成
			System.GC.Collect ();
            
		}
	}
	
	//垃圾收集动画
	public void CollectRubish ()
	{

		//Lift起来
		shovels.dir = -1;
		
		//Crane起来
		craneJib.dir = -1;

	}
	
	//倒出垃圾动画
	public void OutRubish ()
	{
		//Lift开始动
		shovels.dir = 1;
		
		//Crane归位
		craneJib.dir = -1;
		// Unlike CollectRubish, this also sets the jib's isActive flag.
		craneJib.isActive = true;
	}
}
