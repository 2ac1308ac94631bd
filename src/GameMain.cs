/*
 * Drives one level. Start finds the object named Car, lowers its centre of mass, wires the gas,
 * brake, view and pause controls, selects the follow camera, starts the music, copies the level's
 * time and star thresholds into GameData and then clears its flags. Each frame it counts the time
 * down while not paused and maps the steering wheel, or the keyboard axis on PC, to the front
 * wheels. It also drives the lights from braking and steering, and applies brake torque and fades
 * the engine sound whenever there is no motor torque.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {

	public Car carTarget;
	public tk2dTextMesh Timetext;
	public float time = 100f;
	public tk2dButton gasButton;
	public tk2dButton breakeButton;
	public tk2dUIToggleButton TierodButton;
	public tk2dUIToggleButton changeViewButton;
	public tk2dUIToggleButton stopButton;
	public tk2dUIManager uiManager;
	public GameObject winMenu;
	public StopMenu stopMenu;

	public Camera fistCamera;


	public CameraFollow godCamera;

	public AudioSource bgmSound;
	public PanCtrl pan;

	public GameObject loadingPlayerPrefs;
	public int winGold = 20;
	public int winGilver = 10;
	public int winCopper = 5;

	private bool isMotoSoundPlaying;

	// Use this for initialization
	void Start () 
	{
		carTarget = GameObject.Find ("Car").GetComponent<Car>();
		// Only y is replaced with -1; x and z are kept. The lower centre of mass makes the car
		// harder to tip.
		carTarget.GetComponent<Rigidbody>().centerOfMass = new Vector3 (
			carTarget.GetComponent<Rigidbody>().centerOfMass.x,
			-1,
			carTarget.GetComponent<Rigidbody>().centerOfMass.z
			);

		gasButton.ButtonUpEvent += OnGasUp;
		gasButton.ButtonDownEvent += OnGasDown;

		breakeButton.ButtonUpEvent += OnBreakUp;
		breakeButton.ButtonDownEvent += OnBreakDown;

		changeViewButton.OnToggle += ChangeView;
		stopButton.OnToggle += StopGame;

		gasButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);
		breakeButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);

		TierodButton.offStateGO.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);
		TierodButton.onStateGO.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);

		godCamera.target = carTarget.gameObject;
		godCamera.changeValue = 5;
		godCamera.isGod = true;
		godCamera.SetIn ();


		godCamera.enabled = true;
		fistCamera.enabled = false;

		if (GameData.isOnBgm) 
		{
			bgmSound.volume = GameData.bgmValue;
			bgmSound.loop = true;
			bgmSound.Play();
		}

		// The countdown starts from this per-level time. Update subtracts the frame time from it,
		// and the menus compare it with the thresholds.
		GameData.gameTime = time;

		if (carTarget.rightLight != null) 
		{
			carTarget.rightLight.enabled = false;
			carTarget.leftLight.enabled = false;
		}

		GameData.winGold = winGold;
		GameData.winGilver = winGilver;
		GameData.winCopper = winCopper;

		// Runs after the values above, so a replay starts unpaused with no game-over or win flag
		// left from the last attempt.
		GameData.Reset ();

		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
	}

	void StopGame(tk2dUIToggleButton obj)
	{
		// The menu shows when the toggle is off and hides when it is on, so the toggle's off state
		// means paused.
		if (!stopButton.IsOn) 
		{
			stopMenu.Show ();
		}
		else
		{
			stopMenu.Hide();
		}
	}

	void ChangeView(tk2dUIToggleButton obj)
	{
		// Swaps both the camera components and their objects, so exactly one camera is enabled and
		// active after each toggle.
		if (godCamera.enabled) 
		{
			godCamera.enabled = false;
			fistCamera.enabled = true;
			fistCamera.gameObject.active = true;
			godCamera.gameObject.active = false;
		} else 
		{
			godCamera.enabled = true;
			fistCamera.enabled = false;
			fistCamera.gameObject.active = false;
			godCamera.gameObject.active = true;
		}
	}

	void OnGasDown(tk2dButton soure)
	{
		Debug.Log ("Gas Down");
		gasButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
		
		// With the Tierod toggle off, the torque is negated and the car drives backwards: a
		// maxMoto of 200 gives -200 on both front wheels.
		int direction = 1;
		
		if (!TierodButton.IsOn) 
		{
			direction = -1;		
		}
		
		
		carTarget.wfr.motorTorque = direction * carTarget.maxMoto;
		carTarget.wfl.motorTorque = direction * carTarget.maxMoto;
		
		// The flag keeps a held button from restarting the engine clip; Update clears it once the
		// volume fades out.
		if(!isMotoSoundPlaying)
		{
			carTarget.motoSound.Play();
			isMotoSoundPlaying = true;
		}
	}

	void OnGasUp(tk2dButton soure)
	{
		gasButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);
		carTarget.wfr.motorTorque = 0;
		carTarget.wfl.motorTorque = 0;
	}

	void OnBreakDown(tk2dButton soure)
	{
		// Update treats a value of 100 as the signal to light the brake lights; releasing restores
		// the car's normal brake torque.
		carTarget.nowCarBreakToque = 100;
		breakeButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
	}
	
	void OnBreakUp(tk2dButton soure)
	{
		carTarget.nowCarBreakToque = carTarget.carBreakToque;

		breakeButton.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0.6f);
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameData.isGameOver)
		{
			bgmSound.Stop();
		}
		if(GameData.isWin)
		{
			bgmSound.Stop();
		}

		if (!GameData.isStop) 
		{
			GameData.gameTime -= Time.deltaTime;

			// The cast truncates toward zero, so 12.7 s shows as 12; below -1 s the cast goes
			// negative and is clamped to 0.
			int shownSeconds = (int)GameData.gameTime;
			
			if (shownSeconds < 0) 
			{
				shownSeconds = 0;	
			}
			
			Timetext.text = "Time:" + shownSeconds.ToString()+"s";
			Timetext.Commit ();
		}

		// Scales the wheel angle to the car's range, negated: pan.angle 45 with pan.maxSteer 90
		// and maxSteer 30 gives -15 degrees. On PC the keyboard axis then overwrites it.
		carTarget.wfl.steerAngle = -(pan.angle / pan.maxSteer)*carTarget.maxSteer;
		carTarget.wfr.steerAngle = -(pan.angle / pan.maxSteer)*carTarget.maxSteer;

		if (GameData.isPC) 
		{
			carTarget.wfl.steerAngle = Input.GetAxis ("Horizontal") * carTarget.maxSteer;
			carTarget.wfr.steerAngle = Input.GetAxis ("Horizontal") * carTarget.maxSteer;		
		}

		//Control Lighht
		if (carTarget.leftLight != null) 
		{
			// Brake lights show while braking. When driving forward, steering above 5 degrees
			// lights only the right lamp and steering below -5 lights only the left, overriding
			// the brake state.
			if (carTarget.nowCarBreakToque == 100) 
			{
				carTarget.leftLight.enabled = true;
				carTarget.rightLight.enabled = true;
			}
			else{
				carTarget.leftLight.enabled = false;
				carTarget.rightLight.enabled = false;		
			}
			if(carTarget.wfl.motorTorque >0)
			{
				if(carTarget.wfl.steerAngle > 5)
				{
					carTarget.rightLight.enabled = true;
					carTarget.leftLight.enabled = false;

				}
				if(carTarget.wfl.steerAngle < -5)
				{
					carTarget.rightLight.enabled = false;
					carTarget.leftLight.enabled = true;
					
				}
			}
		 }

		// Checking one front wheel is enough because this class always gives both front wheels the
		// same motor torque. With no throttle, all four wheels get the current brake torque, and
		// the engine sound loses 0.01 pitch (down to 0.5) and 0.01 volume per frame. Once the
		// volume is at 0.01 or below, the sound stops and the flag lets the next gas press restart
		// it.
		if (carTarget.wfr.motorTorque == 0) 
		{
			carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
			carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
			
			carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
			carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;

			if(carTarget.motoSound.pitch > 0.5f)
			{
				carTarget.motoSound.pitch -= 0.01f;
			}
			if(carTarget.motoSound.volume > 0.01f)
			{
				carTarget.motoSound.volume-=0.01f;; 
			}
			else
			{
				carTarget.motoSound.volume = 0;
				isMotoSoundPlaying = false;
				carTarget.motoSound.Stop();
			}
		}
		else
		{
			// While throttling, all brakes are released, and pitch and volume rise 0.01 per frame
			// toward 0.95 and GameData.soundValue.
			carTarget.wfl.brakeTorque = 0;
			carTarget.wfr.brakeTorque = 0;
			
			carTarget.wbl.brakeTorque = 0;
			carTarget.wbr.brakeTorque = 0;

			if(carTarget.motoSound.pitch < 0.95f)
			{
				carTarget.motoSound.pitch += 0.01f;
			}
			if(carTarget.motoSound.volume < GameData.soundValue)
			{
				carTarget.motoSound.volume+=0.01f;; 
			}
		}
	}
}
