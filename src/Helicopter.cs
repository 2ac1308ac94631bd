/*
 * Drives a helicopter body each frame. Unless destroyed, Update reads input on PC to set velocity
 * and tilt, spins both rotors at a rate scaled by airscrewSpeed (which is also the audio volume),
 * and sets a ConstantForce by state. LateUpdate then clamps the position to a box and a ceiling.
 * Fang and Shou tween wfl, wfr and wb, with flags that block a restart until the completion
 * callback clears them. DestoryAc switches to Destory, which stops input and winds the rotors
 * down, then spins the body without end and scales it to zero.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Helicopter : MonoBehaviour
{
	public Status status;
	public Transform airscrew01;
	public Transform airscrew02;

	/// <summary>
	/// Multiplied by maxAirscrewRotateSpeed to give rotor degrees per second, and assigned straight
	/// to the audio volume, so values in 0..1 map directly to loudness.
	/// </summary>
	[HideInInspector]
	public float airscrewSpeed;

	[HideInInspector]
	public float maxAirscrewSpeed = 1;

	public float maxAirscrewRotateSpeed = 1000;
	public Transform wfr;
	public Transform wfl;
	public Transform wb;

	[HideInInspector] public Transform mTransform;
	[HideInInspector] public Rigidbody mRigidbody;
	public AudioSource airscrewAudio;

	public GameObject[] smoke;
	public Transform arrow;

	/// <summary>
	/// Negative, so a positive Horizontal input rolls toward negative z: input 1 gives a target
	/// rotateZ of -25.
	/// </summary>
	public float maxLeftAndRightRotate = -25;
	public float maxUpAndDownRotate = 20;

	public float moveSpeed = 1;

	public float UpSpeed = 10;
	public float maxHigh_y = 100;

	public Vector3 centerOfMassPos = Vector3.zero;
	
	private float rotateX;
	private float rotateY;
	private float rotateZ;

	/// <summary>
	/// Bounds of the flight box that LateUpdate clamps x and z to.
	/// </summary>
	float maxX = 245;
	float maxZ = 285;
	float minZ = -345;
	float minX = -405;
	private bool pressLeftArrow;
	private bool pressRightArrow;

	private float actionTime = 1;
	private bool wheelIsUping = false;
	private bool wheelIsDowning = false;

	private void Awake ()
	{
		// smoke must hold at least three entries. The first two are hidden by zero scale, and the
		// third stays inactive until DestoryAc.
		smoke [0].transform.localScale = Vector3.zero;
		smoke [1].transform.localScale = Vector3.zero;
		smoke [2].SetActive (false);

		airscrewSpeed = 0;
		mTransform = gameObject.transform;
		mRigidbody = gameObject.GetComponent<Rigidbody> ();
		status = Status.Land;
	}

	private void Start ()
	{
		airscrewAudio.Play ();
		// Seeds the angles from the current rotation, so the first Quaternion.Euler in Rotate does
		// not snap the body.
		this.rotateX = mTransform.localRotation.eulerAngles.x;
		this.rotateY = mTransform.localRotation.eulerAngles.y;
		this.rotateZ = mTransform.localRotation.eulerAngles.z;
	}

	private void Update ()
	{
		if (this.status == Status.Destory)
		{
			// Winds down by 0.2 per second: from 1 it reaches the 0.2 floor after 4 seconds, and
			// the rotors keep turning slowly after that.
			airscrewSpeed -= Time.deltaTime * 0.2f;
			if (airscrewSpeed <= 0.2f)
			{
				airscrewSpeed = 0.2f;
			}
			airscrew01.Rotate (new Vector3 (0, airscrewSpeed * maxAirscrewRotateSpeed * Time.deltaTime, 0));
			airscrew02.Rotate (new Vector3 (airscrewSpeed * maxAirscrewRotateSpeed * Time.deltaTime * 0.5f, 0, 0));

			airscrewAudio.volume = airscrewSpeed;
		}
		else
		{
			if (MyGameManager.GetInstance ().isPC)
			{
				Move ();
				Rotate ();
			}
			RotateAirscrew ();
			
			WheelAction ();
			
			if (status == Status.Fly)
			{
				// Gravity reversed as a force; this cancels gravity exactly only when the
				// rigidbody mass is 1.
				gameObject.GetComponent<ConstantForce> ().force = -Physics.gravity;
			} else if (status == Status.Land)
			{
				gameObject.GetComponent<ConstantForce> ().force = Vector3.zero;
			}
		}
	}

	private void LateUpdate ()
	{
		// LateUpdate runs after every Update, so these clamps act on the position after this
		// frame's movement; for example, x = 250 becomes 245.
		if (mTransform.position.y >= maxHigh_y)
		{
			mTransform.position = new Vector3 (mTransform.position.x, maxHigh_y, mTransform.position.z);
		}
		if (mTransform.position.x >= maxX)
		{
			mTransform.position = new Vector3 (maxX, mTransform.position.y, mTransform.position.z);
		}
		if (mTransform.position.x <= minX)
		{
			mTransform.position = new Vector3 (minX, mTransform.position.y, mTransform.position.z);
		}
		if (mTransform.position.z >= maxZ)
		{
			mTransform.position = new Vector3 (mTransform.position.x, mTransform.position.y, maxZ);
		}
		if (mTransform.position.z <= minZ)
		{
			mTransform.position = new Vector3 (mTransform.position.x, mTransform.position.y, minZ);
		}
	}

	private void Move ()
	{
		if (status == Status.Fly)
		{
			// Eases only the horizontal velocity toward forward times moveSpeed times the Vertical
			// axis and keeps the current y velocity. At 60 fps each frame closes about 1/60 of the
			// gap.
			mRigidbody.velocity = Vector3.Lerp (mRigidbody.velocity, new Vector3 (mTransform.forward.x * moveSpeed * Input.GetAxis ("Vertical"), mRigidbody.velocity.y, mTransform.forward.z * moveSpeed * Input.GetAxis ("Vertical")), Time.deltaTime * 1);
		} else
		{

		}
	}

	private void RotateAirscrew ()
	{
		airscrew01.Rotate (new Vector3 (0, airscrewSpeed * maxAirscrewRotateSpeed * Time.deltaTime, 0));
		airscrew02.Rotate (new Vector3 (airscrewSpeed * maxAirscrewRotateSpeed * 0.5f * Time.deltaTime, 0, 0));

		airscrewAudio.volume = airscrewSpeed;
	}

	private void Rotate ()
	{
		if (status == Status.Fly)
		{
			// Target pitch is proportional to input (Vertical 1 gives 20 degrees) and is eased
			// twice as fast as roll.
			rotateX = Mathf.Lerp (rotateX, 0 + Input.GetAxis ("Vertical") * maxUpAndDownRotate, Time.deltaTime * 2);
			rotateZ = Mathf.Lerp (rotateZ, 0 + Input.GetAxis ("Horizontal") * maxLeftAndRightRotate, Time.deltaTime * 1);
			
			if (pressLeftArrow)
			{
				// Yaw changes only while an arrow flag is set, at 20 degrees per second from the
				// current yaw.
				rotateY = mTransform.localRotation.eulerAngles.y - Time.deltaTime * 20;
			}
			else if (pressRightArrow)
			{
				rotateY = mTransform.localRotation.eulerAngles.y + Time.deltaTime * 20;
			}
			// Applied before the key flags below are updated, so a new arrow press affects yaw
			// from the next frame.
			mTransform.localRotation = Quaternion.Euler (new Vector3 (rotateX, rotateY, rotateZ));

			//左转旋转速度控制
			if (Input.GetKeyDown (KeyCode.LeftArrow))
			{
				// Pressing one arrow clears the other, so only one turn direction is active;
				// releasing a key clears only its own flag.
				pressLeftArrow = true;
				pressRightArrow = false;
			}
			if (Input.GetKeyUp (KeyCode.LeftArrow))
			{
				pressLeftArrow = false;
			}
			//右转旋转速度控制
			if (Input.GetKeyDown (KeyCode.RightArrow))
			{
				pressRightArrow = true;
				pressLeftArrow = false;
			}
			if (Input.GetKeyUp (KeyCode.RightArrow))
			{
				pressRightArrow = false;
			}
		} else
		{
			// When not flying, pitch and roll ease back to zero while yaw holds.
			rotateX = Mathf.Lerp (rotateX, 0 + 0 * maxUpAndDownRotate, Time.deltaTime);
			rotateZ = Mathf.Lerp (rotateZ, 0 + 0 * maxLeftAndRightRotate, Time.deltaTime);
			mTransform.localRotation = Quaternion.Euler (new Vector3 (rotateX, rotateY, rotateZ));
		}
	}

	private void WheelAction ()
	{
	}

	public void Fang ()
	{
		// All three tweens last 1 second, and only the wb tween clears the flag on completion. The
		// Fang and Shou flags are separate, so one can start while the other is running.
		if (!wheelIsDowning)
		{
			wheelIsDowning = true;
			HOTween.To (wfl.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (-30, 0, 0)));
			
			HOTween.To (wfr.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (-30, 0, 0)));
			
			HOTween.To (wb.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (-10, 0, 0)).OnComplete (new TweenDelegate.TweenCallback (WheelDownComplete)));
		}
	}

	public void Shou ()
	{
		if (!wheelIsUping)
		{
			wheelIsUping = true;
			HOTween.To (wfl.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (0, 0, 0)));
			
			HOTween.To (wfr.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (0, 0, 0)));
			
			HOTween.To (wb.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (0, 0, 0)).OnComplete (new TweenDelegate.TweenCallback (WheelUpComplete)));
		}
	}

	void WheelUpComplete ()
	{
		wheelIsUping = false;
	}

	public void DestoryAc ()
	{
		// Status changes to Destory, so Update stops overwriting this downward force.
		gameObject.GetComponent<ConstantForce> ().force = Vector3.down * 10;
		status = Status.Destory;

		smoke [2].SetActive (true);

		// Parenting the effect makes it follow and spin with the body.
		GameObject fx = Instantiate (Resources.Load ("boom")) as GameObject;
		fx.transform.parent = mTransform;
		fx.transform.localPosition = new Vector3 (0, 1.44f, 0);
		fx.transform.localScale = Vector3.one;
		fx.transform.localRotation = Quaternion.Euler (new Vector3 (90, 0, 0));

		MyGameManager.GetInstance ().isCanControll = false;

		// Spins yaw 180 degrees per second without end and ignores Time.timeScale.
		HOTween.To (mTransform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (0, 180, 0)).Loops (-1, LoopType.Incremental).UpdateType (UpdateType.TimeScaleIndependentUpdate).Ease (EaseType.Linear));

		// After 2.95 s, Hide scales the body to zero instead of destroying it.
		Invoke ("Hide", 2.95f);
	}

	void Hide ()
	{
		this.mTransform.localScale = Vector3.zero;
	}

	void WheelDownComplete ()
	{
		wheelIsDowning = false;
	}

	public enum Status
	{
		Fly,
		Land,		
		Destory,
	}

}
