/*
 * Turns an on-screen wheel with one finger. A touch that begins on the wheel's collider is tracked
 * by its finger id, and each frame the change in its direction around the wheel's screen-space
 * centre is added to angle, clamped, and applied as a z rotation. When the finger lifts, or the
 * game manager reports lose, pause or win, angle eases back to zero. While the wheel is held it
 * sets the manager's SliderTouchIsActive to false, and otherwise to true.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
	/// <summary>
	/// Accumulated steering in degrees, with anticlockwise positive; kept within plus or minus
	/// maxSteer while held.
	/// </summary>
	public float angle;
	private float nowAngle;
	private Vector2 panCenter;
	private Vector2 currentPoint;
	private Vector2 lastPoint;
	public Camera UIcamera;
	private bool isTouch = false;
	private int fId;
	private Touch nowTouch;
	/// <summary>
	/// Limit in degrees each way; the default of 360 allows one full turn to either side.
	/// </summary>
	public int maxSteer = 360;
	/// <summary>
	/// Degrees per second, in unscaled time, at which angle returns to zero.
	/// </summary>
	public float backSpeed = 50;
	private tk2dSprite sprite;

	private int touchIndex = -1;
	// Use this for initialization
	void Start () {
		// panCenter is computed only here, so the wheel must not move on screen after Start.
		Vector3 panCenterPoint = UIcamera.WorldToScreenPoint(transform.position);
		panCenter.Set (panCenterPoint.x, panCenterPoint.y);
		sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		if (MyGameManager.GetInstance().isLose || MyGameManager.GetInstance().isPause || MyGameManager.GetInstance().isWin) {
			// Unscaled time keeps the wheel returning even when the time scale is zero.
			angle = Mathf.MoveTowards(angle ,0.0f,Time.unscaledDeltaTime * backSpeed);
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
			return;
		}
		RaycastHit hit;
		Ray touchRay;
		bool isHit = false;

		if(isTouch == false) {
			for(int i = 0; i < Input.touchCount;i ++){
				Touch tempTouch = Input.GetTouch(i);
				touchRay = UIcamera.ScreenPointToRay(tempTouch.position);
				isHit = GetComponent<Collider>().Raycast(touchRay,out hit,100000000);
				// Only a touch that begins on the wheel grabs it, and that raises the sprite to
				// full opacity. A finger that slides onto the wheel is ignored.
				if(isHit &&tempTouch.phase == TouchPhase.Began){
					isTouch = true;
					sprite.color = new Color(1,1,1,1);
					fId = tempTouch.fingerId;
					nowTouch = tempTouch;
					
					touchIndex = i;
					currentPoint.Set(nowTouch.position.x,nowTouch.position.y);
					// Points are kept relative to the centre, so the angle between consecutive
					// vectors is the amount turned.
					currentPoint = currentPoint-panCenter;
					lastPoint = currentPoint;
					break;
				}
			}
		}else {
			for(int i = 0; i < Input.touchCount;i ++){
				Touch tempTouch = Input.GetTouch(i);
				if((tempTouch.phase == TouchPhase.Ended || tempTouch.phase == TouchPhase.Canceled) && tempTouch.fingerId == fId) {
					isTouch = false;
					sprite.color = new Color(1,1,1,0.6f);
					break;
				}
			}
		}

		if(isTouch == true) {
			foreach(Touch t in Input.touches){
				if(t.fingerId == fId) {
					currentPoint = t.position;
				}
			}
			currentPoint = currentPoint-panCenter;
			int turnSign = 0;
			// The sign of the step comes from the cross product of the old and new vectors
			// (anticlockwise is positive), and Vector2.Angle supplies the size. Example: moving
			// from (10,0) to (10,10) adds +45 degrees.
			float lastXCurrentY = lastPoint.x*currentPoint.y;
			float lastYCurrentX = lastPoint.y*currentPoint.x;
			if(lastXCurrentY>lastYCurrentX) {
				turnSign = 1;
			}else {
				turnSign = -1;
			}

			nowAngle = turnSign * (Vector2.Angle(currentPoint,lastPoint));
			angle = angle+nowAngle;
			nowAngle = 0;
			lastPoint = currentPoint;
			
			if(angle > maxSteer) {
				angle = maxSteer;
			}
			if(angle < -maxSteer) {
				angle = -maxSteer;
			}
			
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
			MyGameManager.GetInstance().SliderTouchIsActive = false;
		}else {
			// Ceil(angle) > 0 holds for any positive angle, and Floor(angle) < 0 holds for any
			// negative one. MoveTowards stops exactly at zero without overshooting. Example: with
			// backSpeed 50 and a 0.02 s frame, 10 degrees becomes 9.
			if(Mathf.Ceil(angle) >0) {
				angle = Mathf.MoveTowards(angle ,0.0f,Time.unscaledDeltaTime * backSpeed);
			}
			if(Mathf.Floor(angle) <0) {
				angle = Mathf.MoveTowards(angle ,0.0f,Time.unscaledDeltaTime * backSpeed);
			}

			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
			MyGameManager.GetInstance().SliderTouchIsActive = true;
		}
	}
}
