/*
 * Once the point is active and the linked StopCube's time reaches 0.5, this hides the marking and
 * calls Ambulanceman.AmbulancemanMove02 once. Start replaces ab with the Ambulanceman on the
 * object tagged "Ambulancemans".
 */
using UnityEngine;

public class FinalTrueDropPoint : MonoBehaviour {
	public bool isAcitve;
	public StopCube stopCube;
	public GameObject winObj;
	public Ambulanceman ab;
	private bool isShowWin;
	public GameObject marking;
	// Use this for initialization
	void Start () {
		ab=GameObject.FindGameObjectWithTag("Ambulancemans").GetComponent<Ambulanceman>();
	}
	
	// Update is called once per frame
	void Update () {
		// isShowWin latches after the first trigger, so the stretcher sequence starts only once.
		if(isAcitve&&stopCube.time>=0.5f&&(!isShowWin)){
			// The Unity null check lets marking be left unassigned; a zero scale hides the marking
			// without deactivating it.
			if(marking){
				marking.transform.localScale=Vector3.zero;
			}
			isShowWin=true;
			ab.AmbulancemanMove02();
		}
	}
	void ShowWin(){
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
		UI_Game.instance.ToogleJoystick(false);
		MySoundManager.GetInstance().StopBgm();
		Instantiate(winObj);
		MySoundManager.GetInstance().PlaySound("win");
	}
}
