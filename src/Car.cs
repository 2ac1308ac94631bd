/*
 * Sets up a wheel-collider car and holds its heading steady while it is not steering. Awake
 * prepares the looping engine sound and tags the wheels, and Start records brake torque, rotation
 * and center of mass. Update reapplies that center of mass every frame, and LateUpdate restores
 * the stored yaw while the front-left steer angle is zero.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	public float maxSteer = 30;
	public float maxMoto =10f;
	public float carBreakToque=5f;
	public float nowCarBreakToque;
	public AudioSource motoSound;
	public Light rightLight;
	public Light leftLight;

	public Vector3 targetMassCenter;

	Transform mTransform;

	void Awake(){
		mTransform=gameObject.transform;
		motoSound.volume=0;
		motoSound.pitch=0.5f;
		motoSound.loop=true;
		wfl.tag="Wheel";
		wfr.tag="Wheel";
		wbr.tag="Wheel";
		wbl.tag="Wheel";
	}
	void Start () {
		nowCarBreakToque=carBreakToque;
		lastCarAngle=mTransform.localRotation.eulerAngles;
		GetComponent<Rigidbody>().centerOfMass=targetMassCenter;
	}

	float pitchAngle;
	void Update () 
	{  
		// pitchAngle maps pitch into -180..180 but is not read anywhere else here.
		pitchAngle=mTransform.localEulerAngles.x;
		if(pitchAngle>180){
			pitchAngle-=360;
		}

		GetComponent<Rigidbody>().centerOfMass=targetMassCenter;
		}

	Vector3 lastCarAngle;

	void LateUpdate(){
		// While control is off, the stored angles follow the car, so control resumes from its
		// current heading.
		if(!MyGameManager.GetInstance().isCanControll){
			lastCarAngle=mTransform.localRotation.eulerAngles;
			return;
		}

		if(wfl.steerAngle==0){  //可控制，并且转弯角度为0
			lastCarAngle.x=mTransform.localRotation.eulerAngles.x;
			lastCarAngle.z=mTransform.localRotation.eulerAngles.z;
			mTransform.localRotation=Quaternion.Euler(lastCarAngle);
		}else{ //转弯中
			lastCarAngle=mTransform.localRotation.eulerAngles;
		}
	}

	void ShowLose(){
		// Checking isLose and isWin lets this run only once per round, so a second call cannot
		// replay the sound or spawn another lose screen.
		if(!MyGameManager.GetInstance().isLose && !MyGameManager.GetInstance().isWin){
			Debug.Log("aaaaa");
			MySoundManager.GetInstance().PlaySound("lose");
			MySoundManager.GetInstance().StopBgm();
			MyGameManager.GetInstance().isLose=true;
			MyGameManager.GetInstance().SliderTouchIsActive=false;
			Instantiate(Resources.Load("UI_Lose"));
			UI_Game.instance.ToogleJoystick(false);
		}
	}
}
