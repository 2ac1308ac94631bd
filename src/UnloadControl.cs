/*
 * Tips a truck's carriage to unload and lowers it again, and moves a door toward one of two angle
 * limits. OnOpenCarriage removes friction from the rubbish, raises the carriage and two support
 * assemblies with iTween, and schedules OnCloseCarriage, which reverses the tweens. Update steps
 * the door toward doorRotationLimit.y while isUp is set and toward doorRotationLimit.x otherwise,
 * pausing while the game is won, over or stopped. The Space key toggles between open and close.
 */
using UnityEngine;
using System.Collections;

public class UnloadControl : MonoBehaviour {
	private static UnloadControl instance=null;
	/// <summary>
	/// Returns null until this component's Start has run; a later-starting instance replaces an
	/// earlier one.
	/// </summary>
	public static UnloadControl GetInstance(){
		return instance;
	}
	void Start () {
		instance=this;	
	}
	
	public GameObject carriage;
	public GameObject door;
	public bool isUp;
	public Vector2 carriageRotationLimit;
	public Vector2 doorRotationLimit;
	
	public float rotationSpeed=0.5f;
	
	
	public GameObject[] support1;
	public GameObject[] support2;
	
	
	public string sd="0.75, 1.5, 0.5";
	public float animationTime=1.1f;
	
	void Update () {
		if (!GameData.isWin && !GameData.isGameOver && !GameData.isStop) {
			if (isUp) {
				// Unity reports Euler z in 0..360, so values above 180 are shifted down by 360 to
				// compare with limits that may be negative; 350 becomes -10.
				if (door.transform.localRotation.eulerAngles.z > 180) {
					if (door.transform.localRotation.eulerAngles.z - 360 < doorRotationLimit.y) {
						// Steps happen once per frame and are not scaled by frame time:
						// rotationSpeed 0.5 turns the door 1.5 degrees a frame. The check comes
						// before the step, so opening can pass limit y by up to one step.
						door.transform.Rotate (0,0,rotationSpeed*3);
					}
				} else {
					if(door.transform.localRotation.eulerAngles.z  < doorRotationLimit.y){
						door.transform.Rotate (0,0,rotationSpeed*3);
					}
				}
			} else {
				if (door.transform.localRotation.eulerAngles.z > 180) {
					// Closing subtracts the step before comparing, so the door stops short of
					// limit x. With limit -30 and z at 331 (-29), the next step would reach -30.5,
					// so it is skipped.
					if (door.transform.localRotation.eulerAngles.z - rotationSpeed * 3 - 360 > doorRotationLimit.x) {
						door.transform.Rotate (0, 0, -rotationSpeed * 3);
					}
				} else {
					if (door.transform.localRotation.eulerAngles.z - rotationSpeed * 3 > doorRotationLimit.x) {
						door.transform.Rotate (0, 0, -rotationSpeed * 3);
					}
				}
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Space)) {
			
			if(isUp){
				OnCloseCarriage();
			}else{
				OnOpenCarriage();
			}
		}
	}
	public void OnOpenCarriage(){
		UI_Game.instance.sf.ChangeCameraByName("Camera1"); 
		GameObject[] rubishBag = GameObject.FindGameObjectsWithTag ("Rubbish");
		int rubbishCount = rubishBag.Length;
		// Each Rubbish-tagged object's box collider gets zero dynamic friction; objects without
		// one are skipped.
		if(rubbishCount>0){
			for(int i = 0;i<rubbishCount;i++){
				BoxCollider box = rubishBag[i].GetComponent<BoxCollider>();
				if(box){
					box.material.dynamicFriction=0;
					Debug.Log(box.material.dynamicFriction);
				}
			}
		}
		isUp=true;
		StartCoroutine(ControlButtonEnebled());
		
		// Each support's first element swings to zero local rotation over 1.2 times animationTime,
		// while the other two stretch along z to 0.2 and 0.12. Both arrays need at least three
		// entries.
		iTween.RotateTo (support1[0], iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", animationTime*1.2f,
		                                           "islocal", true,
		                                           "easetype",iTween.EaseType.easeOutSine ));
		iTween.ScaleTo (support1[1], iTween.Hash ("scale", new Vector3 (0.12f, 0.12f, 0.2f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		iTween.ScaleTo (support1[2], iTween.Hash ("scale", new Vector3 (0.1032888f, 0.1032888f, 0.12f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		
		iTween.RotateTo (support2[0], iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", animationTime*1.2f,
		                                           "islocal", true,
		                                           "easetype",iTween.EaseType.easeOutSine ));
		iTween.ScaleTo (support2[1], iTween.Hash ("scale", new Vector3 (0.12f, 0.12f, 0.2f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		iTween.ScaleTo (support2[2], iTween.Hash ("scale", new Vector3 (0.1032888f, 0.1032888f, 0.12f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		
		
		// The carriage tilts 45 degrees on local z, from 270 to 315.
		iTween.RotateTo (carriage, iTween.Hash ("rotation", new Vector3 (0, 270, 315), "time", animationTime,
		                                        "islocal", true,
		                                        "easetype",iTween.EaseType.linear ));
		// Cancelling first stops repeated opens from stacking closes. The close runs animationTime
		// + 1 seconds later, which is 2.1 with the default.
		CancelInvoke ("OnCloseCarriage");
		Invoke ("OnCloseCarriage",animationTime+1);
		
	}
	
	/// <summary>
	/// The scheduled close is not cancelled here, so closing early by key means the pending call
	/// later issues the same closing tweens again.
	/// </summary>
	public void OnCloseCarriage(){
		isUp=false;
		StartCoroutine(ControlButtonEnebled());
		
		// The supports fold back to 90 degrees on x in 0.7 times animationTime and shrink on z to
		// 0.1 and 0.05.
		iTween.RotateTo (support1[0], iTween.Hash ("rotation", new Vector3 (90, 0, 0), "time", animationTime*.7f,
		                                           "islocal", true,
		                                           "easetype",iTween.EaseType.easeInSine ));
		iTween.ScaleTo (support1[1], iTween.Hash ("scale", new Vector3 (0.12f, 0.12f, 0.1f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		iTween.ScaleTo (support1[2], iTween.Hash ("scale", new Vector3 (0.1032888f, 0.1032888f, 0.05f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		
		iTween.RotateTo (support2[0], iTween.Hash ("rotation", new Vector3 (90, 0, 0), "time", animationTime*.7f,
		                                           "islocal", true,
		                                           "easetype",iTween.EaseType.easeInSine ));
		iTween.ScaleTo (support2[1], iTween.Hash ("scale", new Vector3 (0.12f, 0.12f, 0.1f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		iTween.ScaleTo (support2[2], iTween.Hash ("scale", new Vector3 (0.1032888f, 0.1032888f, 0.05f), "time", animationTime,
		                                          "islocal", true,
		                                          "easetype",iTween.EaseType.linear ));
		
		
		iTween.RotateTo (carriage, iTween.Hash ("rotation", new Vector3 (0, 270, 270), "time", animationTime,
		                                        "islocal", true,
		                                        "easetype",iTween.EaseType.linear ));
		
		
	}
	
	public IEnumerator ControlButtonEnebled(){
		yield return new WaitForSeconds(animationTime);
	}
	
	void OnGUI(){
	}
}
