/*
 * Scores how well the car is parked in this space and, once it is aligned, starts the car's
 * sweeping run. While this is the current target, hint images show when the car is within 10
 * units. When both stop cubes report time above 0.2 and the car is centred, the progress bar moves
 * toward a score taken from the yaw difference to cube2's hit object. If the bar settles while
 * that yaw is within 20 degrees of aligned, the space is complete; otherwise the bar drains.
 */
using UnityEngine;

public class TrueParkingSpace02 : MonoBehaviour {
	public StopCube cube1;
	public StopCube cube2;
	public bool isShowCube;
	Transform mTransform;
	public GameObject[] objs;
	public float workLength=10f;
	public int belongTargetIndex=1;
	void Awake(){
		mTransform=gameObject.transform;
		// Starting at zero scale keeps the space hidden until something scales it up.
		mTransform.localScale=Vector3.zero;
	}
	void Start () {
		if (!isShowCube) {
			cube2.GetComponent<Renderer>().enabled=false;
			cube1.GetComponent<Renderer>().enabled=false;		
		}

		transform.position=new Vector3(transform.position.x,-0.1f,transform.position.z);
		
		cube1.transform.localPosition =new Vector3(cube1.transform.localPosition.x,cube1.transform.localPosition.y,3.2f);
		cube2.transform.localPosition =new Vector3(cube2.transform.localPosition.x,cube2.transform.localPosition.y,-3.2f);
	}

	bool isComplete;
	bool isShowWin;
	void Update () {
		if (isComplete) {
			return;		
		}
		if(belongTargetIndex!=MyGameManager.GetInstance().targetIndex){
			return;		
		}
		ShowP_bg();
		if (cube1.time > 0.2f && cube2.time > 0.2f) {
			// InverseTransformPoint gives this space's position in the car's frame, so x is the
			// sideways offset from the car's centre line, which must be 0.4 or less.
			if ((Mathf.Abs(UI_Game.instance.carTarget.transform.InverseTransformPoint(mTransform.position).x) <= 0.4f)) {
					if(!MyGameManager.GetInstance().isWin){
						UI_Game.instance.progressBar.gameObject.SetActive(true);
					}
				float angle 	 = Mathf.Abs(transform.eulerAngles.y-cube2.hitObject.transform.eulerAngles.y) ;
				float value01=Mathf.Abs(angle-20);
				float value02=Mathf.Abs(angle-340);

				float ji=0f;
				// value01 >= value02 exactly when angle is 180 or more, so this branch handles
				// differences measured toward 360.
				if(value01>=value02){
					// ji is an alignment bonus: 0.3 within 5 degrees of 0 or 360, 0.2 within 12,
					// 0.1 within 20, otherwise 0.
					if(angle>=0&&angle<5 || angle>355&&angle<=360){

						ji=0.3f;
					}else if(angle>=5 && angle<12 || angle >348 && angle<=355){
						ji=0.2f;
					}else if(angle>=12 && angle<20  || angle >340 && angle<=348){
						ji=0.1f;
					}
					float endValue;
					if(angle + 20>360){
						endValue=1;
					}else{
						// The base score runs from 0 at 180 to 1 at 340. Angle 260 gives 80/160 =
						// 0.5, so the bar aims at 0.2; angle 350 gives endValue 1 and ji 0.2, so
						// it aims at 0.9.
						endValue=(angle-180)/(360-20-180);
					}
					// The bar moves toward endValue - 0.3 + ji at 0.6 per second, so it fills
					// gradually instead of jumping.
					UI_Game.instance.progressBar.fillAmount=Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount,(endValue-0.3f+ji)
					                                                          ,Time.deltaTime*0.6f);
					// The win test waits until the bar is within 0.01 of its target, then reads
					// the yaw difference again.
					if((Mathf.Abs(UI_Game.instance.progressBar.fillAmount-(endValue-0.3f+ji))<=0.01)){
						angle 	 = Mathf.Abs(transform.eulerAngles.y-cube2.hitObject.transform.eulerAngles.y) ;
						Debug.Log(angle);
						if(angle<20 || angle > 360-20){
							// isShowWin makes completion run once. It hides the parking UI, stops
							// player control and passes this transform, workLength and the car's x
							// offset to the car's SweepCar.Test01; objs needs at least two
							// entries.
							if(!isShowWin){
								isShowWin=true;
								MyGameManager.GetInstance().isFirstComplete=true;
								UI_Game.instance.progressBar.gameObject.SetActive(false);
								UI_Game.instance.p_bg.gameObject.SetActive(false);
								UI_Game.instance.p_img.gameObject.SetActive(false);
								Arrow.instanse.target=null;
								isComplete=true;
								MyGameManager.GetInstance().isCanControll=false;
								float xOffset=transform.position.x-UI_Game.instance.carTarget.gameObject.transform.position.x;
								UI_Game.instance.carTarget.gameObject.GetComponent<SweepCar>().Test01(transform,workLength,xOffset);
								for(int i=0;i<2;i++){
									objs[i].transform.localScale=Vector3.zero;
								}
							}
						}
					}
				}else{
					if(angle>=0&&angle<5 || angle>355&&angle<=360){
						ji=0.3f;
					}else if(angle>=5 && angle<12 || angle >348 && angle<=355){
						ji=0.2f;
					}else if(angle>=12 && angle<20  || angle >340 && angle<=348){
						ji=0.1f;
					}
					float endValue;
					// Mirrors the other branch for angles below 180: 1 below 20 degrees, otherwise
					// (180-angle)/160. So 100 gives 0.5, and angle 3 gets 1 plus ji 0.3, aiming at
					// 1.0.
					if(angle <20){
						endValue=1;
					}else{
						endValue=(180-angle)/((360-20-180));
					}
					UI_Game.instance.progressBar.fillAmount=Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount,endValue-0.3f+ji,Time.deltaTime*0.6f);
					if((Mathf.Abs(UI_Game.instance.progressBar.fillAmount-(endValue-0.3f+ji))<=0.01)){
						float angle2 	 =Mathf.Abs(transform.eulerAngles.y-cube2.hitObject.transform.eulerAngles.y) ;
						if(angle2<20 || angle2 > 360-20){
							if(!isShowWin){
								isShowWin=true;
								MyGameManager.GetInstance().isFirstComplete=true;
								UI_Game.instance.progressBar.gameObject.SetActive(false);
								UI_Game.instance.p_bg.gameObject.SetActive(false);
								UI_Game.instance.p_img.gameObject.SetActive(false);
								Arrow.instanse.target=null;
								isComplete=true;
								MyGameManager.GetInstance().isCanControll=false;
								float xOffset=transform.position.x-UI_Game.instance.carTarget.gameObject.transform.position.x;
								UI_Game.instance.carTarget.gameObject.GetComponent<SweepCar>().Test01(transform,workLength,xOffset);
								for(int i=0;i<2;i++){
									objs[i].transform.localScale=Vector3.zero;
								}
							}
						}
					}
				}
				// Returning here skips the drain below while the car stays in position.
				return;
			}
		}
				
		// Out of position, the bar drains at 1 per second and is hidden once it falls under 0.1.
		UI_Game.instance.progressBar.fillAmount=Mathf.MoveTowards(UI_Game.instance.progressBar.fillAmount,0f
		                                                          ,Time.deltaTime*1f);
		if(UI_Game.instance.progressBar.fillAmount<0.1f){
			UI_Game.instance.progressBar.gameObject.SetActive(false);
		}
	}
	void ShowWin(){
		if(!MyGameManager.GetInstance().isWin&&!MyGameManager.GetInstance().isLose){
			Debug.Log("win");
			UI_Game.instance.progressBar.gameObject.SetActive(false);
			UI_Game.instance.p_bg.gameObject.SetActive(false);
			UI_Game.instance.p_img.gameObject.SetActive(false);
			MyGameManager.GetInstance().isWin=true;
			MyGameManager.GetInstance().SliderTouchIsActive=false;
			MyGameManager.GetInstance().IsComputeTime=false;
			// Marks the round as won at once, but stops the music and plays the win sound only 9
			// seconds later.
			this.Invoke("ShowWin02",9f);
		}
	}
	
	void ShowWin02(){
		MySoundManager.GetInstance().StopBgm();
		MySoundManager.GetInstance().PlaySound("win");
	}
	void ShowP_bg(){
		if(!MyGameManager.GetInstance().isWin){
			if(Vector3.Distance(mTransform.position,UI_Game.instance.carTarget.gameObject.transform.position)<=10){
				UI_Game.instance.p_bg.gameObject.SetActive(true);
				UI_Game.instance.p_img.gameObject.SetActive(true);
				
			}else{
				UI_Game.instance.p_bg.gameObject.SetActive(false);
				UI_Game.instance.p_img.gameObject.SetActive(false);
			}
		}
	}
}
