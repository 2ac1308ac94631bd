/*
 * Runs a two-leg cutscene in which a doctor and a nurse walk along Curvy splines to a rescue scene
 * and back, plus a separate stretcher path that ends in a win. AmbulancemanMove starts the outward
 * leg on the _go splines. When either walker reaches its spline end, Update shows the rescue scene
 * and, two seconds later, Aa sends both walkers back on the _come splines. When the return leg
 * ends, player control and the previous camera are restored. AmbulancemanMove02 starts path02;
 * when that path completes, ShowWin runs once and, 0.2 seconds later, ShowWin02 stops the music
 * and spawns winObj.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
public class Ambulanceman : MonoBehaviour {

	public Animator doctorAni;
	public Animator nurseAni;
	public GameObject female02;

	[HideInInspector]
	public FollowSpline nursePath;
	[HideInInspector]
	public FollowSpline doctorPath;
	public  GameObject rescueScene;
	public CurvySpline nursePath_come;
	public CurvySpline doctorPath_come;
	public CurvySpline nursePath_go;
	public CurvySpline doctorPath_go;
	public Animator doctor;
	public Animator nurse;
	public GameObject stretcher;
	private bool hasArrived;
	private bool hasReturned;
	private bool isGo=true;
	public FollowSpline path02;
	public GameObject winObj;
	private bool isShowWin;
	// Use this for initialization
	void Start () {
	// Start takes the FollowSpline components from the animator objects, so any inspector values
	// for nursePath and doctorPath are replaced; Update reads both every frame.
	nursePath=nurseAni.gameObject.GetComponent<FollowSpline>();
	doctorPath=doctorAni.gameObject.GetComponent<FollowSpline>();
		// Zero speed keeps the walkers parked until AmbulancemanMove sets their speed to 2.
		doctorPath.Speed=0;
		nursePath.Speed=0;
		doctorAni.gameObject.SetActive(false);
		nurseAni.gameObject.SetActive(false);
		female02.SetActive(false);
		doctorAni.SetBool("IsStand",true);
		nurseAni.SetBool("IsStand",true);
		rescueScene.SetActive(false);
		nurse.SetBool("left",false);
		stretcher.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	// Either walker reaching its spline end ends the leg; isGo separates the outward leg from the
	// return, and hasArrived/hasReturned make each branch run once per trip.
	if(nursePath.CurrentTF>=1||doctorPath.CurrentTF>=1){
			if(isGo){
				if(hasArrived==false){
					UI_Game.instance.ActiveMask();
					hasArrived=true;
					rescueScene.SetActive(true);
					doctorAni.gameObject.SetActive(false);
					nurseAni.gameObject.SetActive(false);
					female02.SetActive(false);
					// Aa is invoked by name after 2 seconds; the speeds set to zero below hold the
					// walkers at their spline ends during that pause.
					Invoke("Aa",2.0f);
					doctorPath.Speed=0;
					nursePath.Speed=0;
				}
			}else{
				if(!hasReturned){
					UI_Game.instance.ActiveMask();
					// This re-enables the control that AmbulancemanMove turned off and switches
					// back to the camera named by UI_Game's oldCameraName.
					MyGameManager.GetInstance().isCanControll=true;
					UI_Game.instance.sf.ChangeCameraByName(UI_Game.instance.oldCameraName);
					hasReturned=true;
					rescueScene.SetActive(false);
					doctorAni.gameObject.SetActive(false);
					nurseAni.gameObject.SetActive(false);
					female02.SetActive(false);
				}
			}



		}
		// isShowWin is a latch that nothing here clears, so ShowWin is called at most once per
		// component.
		if(path02.CurrentTF>=1&&(!isShowWin)){
			isShowWin=true;
			ShowWin();
		}


	}
	/// <summary>
	/// Clearing hasArrived and hasReturned lets a repeated call replay both legs; control stays off until the
	/// return leg ends.
	/// </summary>
	public void AmbulancemanMove(){
		MyGameManager.GetInstance().isCanControll=false;
		doctorAni.gameObject.SetActive(true);
		nurseAni.gameObject.SetActive(true);
		female02.SetActive(true);
		doctorPath.Speed=2.0f;
		nursePath.Speed=2.0f;
		UI_Game.instance.sf.ChangeCameraByName("Camera4");
		nursePath.Spline=nursePath_go;
		doctorPath.Spline=doctorPath_go;
		isGo=true;
		hasArrived=false;
		hasReturned=false;
		UI_Game.instance.ActiveMask();

	}
	/// <summary>
	/// Setting isGo to false means the next spline end is handled as the return leg; the walkers
	/// switch to the _come splines at speed 2 while female02 stays hidden.
	/// </summary>
	void Aa(){
		doctorPath.Speed=2.0f;
		nursePath.Speed=2.0f;
		isGo=false;
		rescueScene.SetActive(false);
		doctorAni.gameObject.SetActive(true);
		nurseAni.gameObject.SetActive(true);
		female02.SetActive(false);
		nursePath.Spline=nursePath_come;
		doctorPath.Spline=doctorPath_come;
		UI_Game.instance.ActiveMask();
	}
	/// <summary>
	/// Moves only the stretcher along path02, with player control turned off; Update's path02 check
	/// ends this sequence through ShowWin.
	/// </summary>
	public void AmbulancemanMove02(){
		UI_Game.instance.ActiveMask();
		MyGameManager.GetInstance().isCanControll=false;
		path02.Speed=2.0f;
		stretcher.SetActive(true);
		UI_Game.instance.sf.ChangeCameraByName("Camera4");
	}
	void ShowWin(){
		// If the game is already won or lost, nothing is changed and no win object is spawned.
		if(!MyGameManager.GetInstance().isWin&&!MyGameManager.GetInstance().isLose){
			Debug.Log("win");

			UI_Game.instance.progressBar02.gameObject.SetActive(false);
			UI_Game.instance.p_bg02.gameObject.SetActive(false);
			UI_Game.instance.p_img02.gameObject.SetActive(false);
			MyGameManager.GetInstance().isWin=true;
			MyGameManager.GetInstance().SliderTouchIsActive=false;
			MyGameManager.GetInstance().IsComputeTime=false;
			Invoke("ShowWin02",0.2f);
		}
	}
	void ShowWin02(){
		MySoundManager.GetInstance().StopBgm();
		Instantiate(winObj);
		MySoundManager.GetInstance().PlaySound("win");
	}
}
