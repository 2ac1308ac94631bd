/*
 * Exercises the vehicle jobs through a scripted engine host. Each test builds a city scene with
 * City (UI, helicopter level prefab, player car), adds the job's parts in its callback, then moves
 * time on with EngineHost.Step or Advance and checks game flags, UI bars, tweens and win objects.
 * Sweep and Park build and fill parking bays for the sweeper jobs. Loader builds the
 * jib-and-shovel rig shared by the rubbish, loader and spline tests. Trigger callbacks are fired
 * with SendMessage rather than real collisions, so each test decides when a contact starts and how
 * many frames it lasts.
 */
using System;
using System.Linq;
using FluffyUnderware.Curvy;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : GameTest
{
	/// <summary>
	/// Filled in by City, Loader and MakeArrow while a scene is built, then read by the test; xUnit
	/// makes a new instance per test, so these never carry over between tests.
	/// </summary>
	UI_Game ui; Car car; Collider carBox; GameObject win; Arrow arrow; Shovels shovel; CraneJib jib;

	/// <summary>
	/// Creates the object with Make, then parents it under p so it moves with p.
	/// </summary>
	static GameObject Kid(string n, GameObject p, params Type[] t) { var g = Make(n, t); g.transform.parent = p.transform; return g; }
	/// <summary>
	/// Puts T at the front of the type list handed to Make and returns that component;
	/// C&lt;tk2dButton&gt;("gas", typeof(tk2dSprite)) asks for tk2dButton, then tk2dSprite.
	/// </summary>
	static T C<T>(string n, params Type[] t) where T : Component => Make(n, t.Prepend(typeof(T)).ToArray()).GetComponent<T>();
	/// <summary>
	/// Starts every bar at zero fill, so later fill assertions see only what the game wrote.
	/// </summary>
	static Image Bar(string n) { var i = C<Image>(n); i.fillAmount = 0; return i; }
	/// <summary>
	/// Maps an Euler reading into -180..180 with DeltaAngle: 356.3 becomes -3.7 and 50 stays 50, so
	/// negative limits can be compared directly.
	/// </summary>
	static float A(float euler) => Mathf.DeltaAngle(0, euler);
	/// <summary>
	/// Passes when got lies in [want - tol, want + tol]; with the default 0.05, Near(-0.5f, -0.47f)
	/// passes and -0.44 fails.
	/// </summary>
	static void Near(float want, float got, float tol = 0.05f) => Assert.InRange(got, want - tol, want + tol);
	/// <summary>
	/// Counts active objects tagged Win; tests use it to see whether the win screen appeared, and
	/// that it appeared only once.
	/// </summary>
	static int Wins => GameObject.FindGameObjectsWithTag("Win").Length;
	/// <summary>
	/// SendMessage calls the named method on every script of c's GameObject, which is how tests
	/// fire trigger and button callbacks by hand.
	/// </summary>
	static void Send(Component c, string m, object arg = null) => c.SendMessage(m, arg);

	// Scene City: UI_Game with its level prefab (the helicopter), the player's vehicle, and what the job adds.
	void City(Action more)
	{
		// The level prefab key includes Game.curLevel, so a test that changes the level must do it
		// before calling City, as J17 does.
		var lv = Make("Level"); var h = Kid("Heli", lv, typeof(Rigidbody), typeof(ConstantForce), typeof(AudioSource)); h.tag = "Plane";
		var s = new[] { Kid("s0", h), Kid("s1", h), Kid("s2", h) };
		EngineHost.RegisterPrefab("Level/Level" + Game.curLevel, lv);
		// The two airscrews reuse the first two of the three smoke children.
		var hc = h.AddComponent<Helicopter>(); hc.smoke = s; hc.airscrew01 = s[0].transform; hc.airscrew02 = s[1].transform; hc.airscrewAudio = h.GetComponent<AudioSource>();
		// The same object is the registered UI_Win prefab and the winObj handed to each job
		// component.
		win = Make("UI_Win"); win.tag = "Win"; EngineHost.RegisterPrefab("UI_Win", win);
		// UI and car are built first and the job's parts last, inside the same scene build.
		EngineHost.BuildScene(() =>
		{
			ui = C<UI_Game>("UI"); Kid("Camera", ui.gameObject);
			// All six progress images start empty through Bar.
			ui.progressBar = Bar("pb"); ui.p_img = Bar("pi"); ui.p_bg = Bar("pg"); ui.progressBar02 = Bar("pb2"); ui.p_img02 = Bar("pi2"); ui.p_bg02 = Bar("pg2");
			ui.gasButton = C<tk2dButton>("gas", typeof(tk2dSprite)); ui.breakeButton = C<tk2dButton>("brake", typeof(tk2dSprite));
			ui.sf = C<SmoothFollow>("Cam"); Kid("AnchorPoint", ui.sf.gameObject);
			// J15 expects the job to switch the follow camera to the "Camera2" entry.
			ui.sf.cameraList = new[] { "Camera1", "Camera2", "Camera4" }.Select(n => new SmoothFollowData { name = n }).ToList();
			ui.upAndDownBtn = C<tk2dUIItem>("ud"); ui.joyStick = Make("js", typeof(EasyJoystick)); ui.mask = C<tk2dSprite>("mask", typeof(BoxCollider));
			car = C<Car>("Car", typeof(Rigidbody), typeof(AudioSource)); car.tag = "Car"; car.motoSound = car.GetComponent<AudioSource>();
			car.wfl = C<WheelCollider>("fl"); car.wfr = C<WheelCollider>("fr"); car.wbl = C<WheelCollider>("bl"); car.wbr = C<WheelCollider>("br");
			// This CarBox-tagged child collider is what Park and J21 pass to stop-cube triggers.
			var box = Kid("box", car.gameObject, typeof(BoxCollider)); box.tag = "CarBox"; carBox = box.GetComponent<Collider>();
			ui.carTarget = car;
			// Runs last so the callback can already use car, ui and win.
			more();
		});
	}

	void MakeArrow(params Transform[] targets)
	{
		// Parented under the car so it travels with it; the Arrow2 child holds the MeshRenderer
		// J15 checks for visibility.
		arrow = Kid("Arrow", car.gameObject).AddComponent<Arrow>(); Kid("Arrow2", arrow.gameObject, typeof(MeshRenderer)); arrow.targets = targets;
	}

	// The sweeper and its bays, 40 units apart along z, each bay's arrow target its child Pos.
	Component[] Sweep(params Type[] bays)
	{
		var b = new Component[bays.Length];
		City(() =>
		{
			var sc = car.gameObject.AddComponent<SweepCar>();
			// Every public Transform field of SweepCar gets a child named after it, so tests can
			// read telescopicShaft_L, shaft_L or sweepPlate_1R by name; a new Transform field is
			// filled the same way.
			foreach (var f in typeof(SweepCar).GetFields().Where(f => f.FieldType == typeof(Transform))) f.SetValue(sc, Kid(f.Name, car.gameObject).transform);
			sc.wheels = new[] { Kid("wheel", car.gameObject).transform }; sc.lights = new[] { C<MeshRenderer>("red") }; sc.winObj = win;
			for (int i = 0; i < b.Length; i++)
			{
				// Bay i sits at z = 20 + 40i, so bay 0 is at 20 and bay 1 at 60; its Pos child
				// becomes that bay's arrow target.
				var g = Make("Bay" + i); g.transform.position = new Vector3(0, 0, 20 + 40 * i); Kid("Pos", g);
				b[i] = g.AddComponent(bays[i]);
				Set(b[i], "cube1", Kid("c1", g, typeof(StopCube), typeof(MeshRenderer)).GetComponent<StopCube>());
				Set(b[i], "cube2", Kid("c2", g, typeof(StopCube), typeof(MeshRenderer)).GetComponent<StopCube>());
				Set(b[i], "objs", new[] { Kid("o1", g), Kid("o2", g) });
				// Bay 0 is target 1 and bay 1 target 2, matching Game.targetIndex becoming 2 after
				// the first sweep in J16; TrueParkingSpace bays skip this.
				if (b[i] is TrueParkingSpace02 t) t.belongTargetIndex = i + 1;
			}
			// Arrow targets follow bay order.
			MakeArrow(b.Select(x => x.transform.Find("Pos")).ToArray());
		});
		// Steps once so the new scene has run a frame before the test acts on it.
		EngineHost.Step();
		return b;
	}

	// Drives onto the bay and holds both stop cubes 0.24 s, as the physics engine reports the contacts.
	void Park(Component bay)
	{
		// Teleports the car to the bay origin, the spot its stop cubes are tested against.
		car.transform.position = bay.transform.position;
		var cubes = new[] { Get<StopCube>(bay, "cube1"), Get<StopCube>(bay, "cube2") };
		foreach (var c in cubes) Send(c, "OnTriggerEnter", carBox);
		// Enter is sent once, then Stay before each of 12 Steps; changing the count changes how
		// long the contact lasts.
		for (int i = 0; i < 12; i++) { foreach (var c in cubes) Send(c, "OnTriggerStay", carBox); EngineHost.Step(); }
	}

	void Loader(GameObject root)
	{
		// The jib is limited to -3.7..6.3 at speed 20; JibAndShovel_HeldWithinTheirLimits checks
		// both limits.
		jib = Kid("Jib", root, typeof(CraneJib)).GetComponent<CraneJib>(); jib.tag = "cranejib"; jib.speed = 20; jib.maxRotation_x = 6.3f; jib.minRotation_x = -3.7f;
		shovel = Kid("Shovel", jib.gameObject, typeof(Shovels)).GetComponent<Shovels>(); shovel.tag = "shovels";
		shovel.connectingShaft_1 = Kid("cs1", root).transform; shovel.connectingShaft_1_Pos = Kid("cs1p", shovel.gameObject).transform;
		// connectingShaft_1_Pos sits one unit above the shovel; J19 expects connectingShaft_1 to
		// be moved onto it.
		shovel.connectingShaft_1_Pos.localPosition = Vector3.up; shovel.connectingShaft_1_lookat = Kid("cs1l", root).transform; shovel.connectingShaft_2 = Kid("cs2", shovel.gameObject).transform;
		// Starting pose: jib tilted 5 on x, shovel 50 on z; the rubbish and loader tests measure
		// movement from here.
		jib.transform.localEulerAngles = new Vector3(5, 0, 0); shovel.transform.localEulerAngles = new Vector3(0, 0, 50);
	}

	[Fact]
	public void J15_ParkingBays()
	{
		var bay = Sweep(typeof(TrueParkingSpace02), typeof(TrueParkingSpace02));
		EngineHost.Step();
		var mr = arrow.GetComponentInChildren<MeshRenderer>();
		// With two bays the arrow is shown and the game counts two targets.
		Assert.True(mr.enabled); Assert.Equal(2, Game.targetCount);
		// The arrow must face the first bay's Pos within 1 degree.
		Assert.InRange(Vector3.Angle(arrow.transform.forward, arrow.targets[0].position - arrow.transform.position), 0, 1);
		Park(bay[0]);
		Assert.False(mr.enabled);
		Assert.True(ui.progressBar.gameObject.activeSelf && ui.p_bg.gameObject.activeSelf);
		// Twelve frames of contact should start the bar without filling much of it.
		Assert.InRange(ui.progressBar.fillAmount, 0.001f, 0.1f);
		EngineHost.Advance(2);
		// After two more seconds the job takes control: bar hidden, arrow cleared, shaft tweening
		// and camera switched.
		Assert.False(Game.isCanControll); Assert.False(ui.progressBar.gameObject.activeSelf); Assert.Null(arrow.target);
		Assert.True(HOTween.IsTweening(car.GetComponent<SweepCar>().telescopicShaft_L)); Assert.Equal("Camera2", ui.sf.cameraName);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Each row pairs a bay yaw with whether the job starts and the expected fill 3 s after
	/// parking; 15 and 345 are both 15 degrees off, 25 and 335 both 25, so each pair checks both
	/// turn directions.
	/// </summary>
	[Theory]
	[InlineData(0, true, 1)]
	[InlineData(15, true, 0.8f)]
	[InlineData(345, true, 0.8f)]
	[InlineData(25, false, 0.67f)]
	[InlineData(335, false, 0.67f)]
	[InlineData(90, false, 0.26f)]
	public void Bay_AcceptsWithin20DegreesOfAlignment(float yaw, bool accepted, float fill)
	{
		var bay = Sweep(typeof(TrueParkingSpace02));
		bay[0].transform.eulerAngles = new Vector3(0, yaw, 0);
		Park(bay[0]); EngineHost.Advance(3);
		Assert.Equal(!accepted, Game.isCanControll);
		Near(fill, ui.progressBar.fillAmount, 0.02f);
		// The left telescopic shaft extends to -0.5 only when the bay accepted the car.
		Near(accepted ? -0.5f : 0, car.GetComponent<SweepCar>().telescopicShaft_L.localPosition.x);
	}

	[Fact]
	public void Bay_IdleUntilItsTarget_BarDrainsOutOfLine()
	{
		var bay = Sweep(typeof(TrueParkingSpace02), typeof(TrueParkingSpace02));
		// Bay 1 belongs to target 2 while the game is on target 1, so parking there shows no bar
		// and keeps control.
		Park(bay[1]); EngineHost.Advance(2);
		Assert.False(ui.progressBar.gameObject.activeSelf || ui.p_bg.gameObject.activeSelf); Assert.True(Game.isCanControll);
		Park(bay[0]); EngineHost.Advance(0.5f);
		float f = ui.progressBar.fillAmount;
		Assert.InRange(f, 0.2f, 0.9f);
		// Moving the car one unit along x puts it out of line, and ten frames later the fill must
		// have dropped.
		car.transform.position += Vector3.right; EngineHost.Step(10);
		Assert.True(ui.progressBar.fillAmount < f);
		EngineHost.Advance(1);
		Assert.False(ui.progressBar.gameObject.activeSelf); Assert.True(Game.isCanControll);
	}

	[Fact]
	public void J16_SweeperWork()
	{
		var bay = Sweep(typeof(TrueParkingSpace02), typeof(TrueParkingSpace02));
		var sc = car.GetComponent<SweepCar>();
		// 3.5 s after parking, both telescopic shafts stand extended to ±0.5.
		Park(bay[0]); EngineHost.Advance(3.5f);
		Near(-0.5f, sc.telescopicShaft_L.localPosition.x); Near(0.5f, sc.telescopicShaft_R.localPosition.x);
		EngineHost.Advance(1.5f);
		// 1.5 s later the shaft is lowered to -0.15 and the sweep plates are tweening.
		Near(-0.15f, sc.shaft_L.localPosition.y); Assert.True(HOTween.IsTweening(sc.sweepPlate_1R));
		EngineHost.Advance(17);
		// After the sweep the car stands near z = 30, ten units past bay 0 at 20, with shafts back
		// at rest.
		Near(30, car.transform.position.z); Near(0, sc.shaft_L.localPosition.y); Near(0, sc.telescopicShaft_L.localPosition.x);
		Assert.False(HOTween.IsTweening(sc.sweepPlate_1R));
		// Control returns and the arrow moves on to the second bay's Pos, target index 2.
		Assert.True(Game.isCanControll); Assert.Equal(2, Game.targetIndex); Assert.Same(arrow.targets[1], arrow.target);
		// The remaining bay stays at full scale and no win screen appears, because one bay is
		// still open.
		Assert.Equal(Vector3.one, bay[1].transform.localScale); Assert.Equal(0, Wins);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LastBay_WinsWhenTheSweepEnds()
	{
		var bay = Sweep(typeof(TrueParkingSpace));
		// 343 is 17 degrees off, inside the 20-degree window.
		bay[0].transform.eulerAngles = new Vector3(0, 343, 0);
		Park(bay[0]); EngineHost.Advance(3);
		// isWin is set at once, but the win screen waits for the sweep to finish.
		Assert.True(Game.isWin); Assert.False(Game.isCanControll); Assert.Equal(0, Wins);
		Assert.Equal(1, Game.curLevelGainStarNum);
		EngineHost.Advance(19);
		Assert.Equal(1, Wins); Assert.Equal("win", AudioController.LastSound); Assert.Null(AudioController.CurrentMusic);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J17_Rubbish()
	{
		// Level 2 is set before City so the level prefab is registered under that level.
		Game.curLevel = 2; RubbishBox box = null; CollectOrOutRubbish co = null; GameObject bin = null;
		City(() =>
		{
			Loader(car.gameObject);
			co = car.gameObject.AddComponent<CollectOrOutRubbish>(); co.shovels = shovel; co.craneJib = jib;
			bin = Kid("Bin", car.gameObject, typeof(CollectRubbishes));
			box = C<RubbishBox>("Box"); box.winObj = win;
		});
		EngineHost.Step();
		// After one frame the bin is expected to carry the CarBox tag and the level to expect two
		// pieces.
		Assert.Equal("CarBox", bin.tag); Assert.Equal(2, Game.curLevelTotalNum);
		Send(co, "CollectRubish"); EngineHost.Advance(2);
		// CollectRubish brings the shovel to 0 and the jib to its -3.7 lower limit within 2 s.
		Near(0, A(shovel.transform.localEulerAngles.z)); Near(-3.7f, A(jib.transform.localEulerAngles.x));
		var r = Enumerable.Range(0, 3).Select(i => { var p = C<BoxCollider>("r" + i); p.tag = "Rubbish"; return p; }).ToArray();
		// Two entries reach the total of two and win.
		Send(box, "OnTriggerEnter", r[0]); Send(box, "OnTriggerEnter", r[1]); EngineHost.Advance(0.6f);
		Assert.True(Game.isWin); Assert.Equal(1, Wins);
		Send(box, "OnTriggerEnter", r[2]); EngineHost.Advance(1);
		// A third piece after the win must not add a second win screen or a second win sound.
		Assert.Equal(1, Wins); Assert.Single(AudioController.PlayedSounds, s => s == "win");
		Send(co, "OutRubish"); EngineHost.Advance(1.5f);
		// OutRubish tips the shovel to its 100 limit and marks the rubbish as out.
		Near(100, A(shovel.transform.localEulerAngles.z)); Assert.True(co.isOutRubish);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Rubbish_LeavingTheBoxIsTakenOffTheCount()
	{
		Game.curLevel = 2; RubbishBox box = null;
		City(() => { box = C<RubbishBox>("Box"); box.winObj = win; });
		var a = C<BoxCollider>("a"); a.tag = "Rubbish"; var b = C<BoxCollider>("b"); b.tag = "Rubbish";
		EngineHost.Step();
		// a enters and leaves, then b enters, leaving a count of one, short of the two needed.
		Send(box, "OnTriggerEnter", a); Send(box, "OnTriggerExit", a); Send(box, "OnTriggerEnter", b);
		EngineHost.Advance(1);
		Assert.False(Game.isWin);
		// a entering again brings the count to two and wins.
		Send(box, "OnTriggerEnter", a); EngineHost.Advance(1);
		Assert.True(Game.isWin);
	}

	[Fact]
	public void J18_DumpCarriage()
	{
		UnloadControl uc = null; BoxCollider load = null;
		City(() =>
		{
			uc = car.gameObject.AddComponent<UnloadControl>();
			uc.carriage = Kid("carriage", car.gameObject); uc.door = Kid("door", uc.carriage);
			// The carriage rests at z 270; the door may open from 0 to 60.
			uc.carriage.transform.localEulerAngles = new Vector3(0, 270, 270); uc.doorRotationLimit = new Vector2(0, 60);
			uc.support1 = new[] { Make("a"), Make("b"), Make("c") }; uc.support2 = new[] { Make("d"), Make("e"), Make("f") };
			load = C<BoxCollider>("load"); load.tag = "Rubbish";
		});
		EngineHost.Step();
		Send(uc, "OnOpenCarriage"); EngineHost.Advance(1.2f);
		// 1.2 s after OnOpenCarriage the carriage is tipped to 315, the door fully open and the
		// load's friction zero.
		Near(315, uc.carriage.transform.localEulerAngles.z, 0.5f); Near(60, uc.door.transform.localEulerAngles.z, 1.6f);
		Assert.Equal(0, load.material.dynamicFriction); Assert.True(uc.isUp);
		EngineHost.Advance(1);
		// One second later it starts lowering, and after a further 1.2 s carriage and door are
		// back at rest.
		Assert.False(uc.isUp);
		EngineHost.Advance(1.2f);
		Near(270, uc.carriage.transform.localEulerAngles.z, 0.5f); Near(0, A(uc.door.transform.localEulerAngles.z), 3.1f);
		// Space held for a single frame raises the carriage.
		Input.SetKey(KeyCode.Space, true); EngineHost.Step(); Input.SetKey(KeyCode.Space, false);
		Assert.True(uc.isUp);
		// A second, separate press after a frame with the key released lowers it, so Space
		// toggles.
		EngineHost.Step(); Input.SetKey(KeyCode.Space, true); EngineHost.Step();
		Assert.False(uc.isUp);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J19_LoaderShovelAndCrane()
	{
		Transform arm1 = null, arm1Pos = null, arm2 = null, ts1 = null, ts2 = null, aim = null, ca = null, cb = null;
		City(() =>
		{
			var g = car.gameObject; Loader(g);
			var cl = g.AddComponent<ControllerLoader>(); cl.craneJib = jib; cl.shovels = shovel;
			var tm = g.AddComponent<TestMoveCar>(); tm.carTarget = car; tm.shovels = shovel; tm.craneJib = jib;
			arm1Pos = Kid("arm1Pos", jib.gameObject).transform; arm1Pos.localPosition = new Vector3(0, 0, 2);
			var h1 = Kid("arm1", g, typeof(HydraulicArm_1)); h1.GetComponent<HydraulicArm_1>().hydraulicArm_1Pos = arm1Pos; arm1 = h1.transform;
			var h2 = Kid("arm2", g, typeof(HydraulicArm_2)); h2.GetComponent<HydraulicArm_2>().craneJib = jib.transform; arm2 = h2.transform;
			var t1 = Kid("ts1", g, typeof(TelescopicShaft_1)).GetComponent<TelescopicShaft_1>(); t1.hydraulicArm_1 = arm1; t1.telescopicShaft_1Pos = Kid("ts1p", g).transform; ts1 = t1.transform;
			var t2 = Kid("ts2", g, typeof(TelescopicShaft_2)).GetComponent<TelescopicShaft_2>(); t2.postion = Kid("ts2p", shovel.gameObject).transform; t2.lookatTarget = aim = Kid("aim", g).transform; ts2 = t2.transform;
			aim.localPosition = new Vector3(0, 5, 5);
			var c2 = Kid("c2", g, typeof(ConnectingShaft_2)).GetComponent<ConnectingShaft_2>(); c2.aa = Kid("aa", g); c2.bb = Kid("bb", shovel.gameObject); ca = c2.aa.transform; cb = c2.bb.transform;
			cb.localPosition = Vector3.one;
		});
		EngineHost.Step();
		// Holding R for 0.2 s at speed 20 turns the jib 4 degrees, from 5 to 1; releasing it stops
		// further motion.
		Input.SetKey(KeyCode.R, true); EngineHost.Advance(0.2f); Input.SetKey(KeyCode.R, false); EngineHost.Advance(0.5f);
		Near(1, A(jib.transform.localEulerAngles.x), 0.5f);
		// Holding G for 0.5 s is expected to move the shovel from 50 to about 67.5.
		Input.SetKey(KeyCode.G, true); EngineHost.Advance(0.5f); Input.SetKey(KeyCode.G, false); EngineHost.Advance(0.5f);
		Near(67.5f, A(shovel.transform.localEulerAngles.z), 1);
		Near(-10.5f, A(shovel.connectingShaft_2.localEulerAngles.x), 1);
		// The linkage parts must follow: shafts snapped to their anchors, arm2 copying the jib's
		// rotation, telescopic shafts aimed at their targets.
		Assert.Equal(shovel.connectingShaft_1_Pos.position, shovel.connectingShaft_1.position);
		Assert.Equal(arm1Pos.position, arm1.position); Assert.True(jib.transform.localRotation == arm2.localRotation);
		Assert.InRange(Vector3.Angle(ts1.forward, arm1.position - ts1.position), 0, 1);
		Assert.InRange(Vector3.Angle(ts2.forward, aim.position - ts2.position), 0, 1); Assert.Equal(cb.position, ca.position);
		tk2dUIScrollbar cs = null, ss = null;
		// The jib maximum is raised before the sliders are built, so they read the new range.
		jib.maxRotation_x = 8.3f;
		EngineHost.BuildScene(() => { cs = C<tk2dUIScrollbar>("cs", typeof(CraneJibControlSlider)); ss = C<tk2dUIScrollbar>("ss", typeof(ShovelsControlSlider)); });
		EngineHost.Step();
		// The expected values fit an inverted linear map: 1 − (1 − (−3.7)) / (8.3 − (−3.7)) ≈
		// 0.61, and 1 − 67.5 / 100 = 0.325.
		Near(0.61f, cs.Value, 0.03f); Near(0.325f, ss.Value, 0.03f);
		Near(1, A(jib.transform.localEulerAngles.x), 0.5f); Near(67.5f, A(shovel.transform.localEulerAngles.z), 1);
		cs.Value = 0; ss.Value = 0.2f; EngineHost.Advance(3);
		// Slider 0 drives the jib to its 8.3 maximum, and 0.2 drives the shovel to 80, which is
		// 100 − 100 × 0.2.
		Near(8.3f, A(jib.transform.localEulerAngles.x)); Near(80, A(shovel.transform.localEulerAngles.z));
		Near(-18, A(shovel.connectingShaft_2.localEulerAngles.x), 1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(-1)]
	public void JibAndShovel_HeldWithinTheirLimits(int dir)
	{
		City(() => Loader(car.gameObject));
		// Both parts are active and driven in one direction for 5 s, long enough to hit a limit.
		shovel.isActive = jib.isActive = true; shovel.dir = jib.dir = dir;
		EngineHost.Advance(5);
		// The shovel stops at 100 or 0 and the jib at 6.3 or -3.7, not beyond.
		Near(dir > 0 ? 100 : 0, A(shovel.transform.localEulerAngles.z)); Near(dir > 0 ? 6.3f : -3.7f, A(jib.transform.localEulerAngles.x));
	}

	[Fact]
	public void J20_SplineDriveAndDump()
	{
		XuanZuan xz = null; FollowSpline fs = null; GameObject pos2 = null;
		City(() =>
		{
			// A two-point spline from the origin one unit along z.
			var sp = C<CurvySpline>("Spline"); Kid("p0", sp.gameObject, typeof(CurvySplineSegment)); Kid("p1", sp.gameObject, typeof(CurvySplineSegment)).transform.position = Vector3.forward;
			var d = Make("Digger"); Loader(d); shovel.isActive = true;
			fs = d.AddComponent<FollowSpline>(); fs.Clamping = CurvyClamping.PingPong; fs.Spline = sp;
			xz = d.AddComponent<XuanZuan>(); xz.aa = fs; xz.wheels = new[] { Kid("wheel", d) }; xz.shovel = shovel;
			xz.rubbish = Make("Rubbish"); Kid("piece", xz.rubbish, typeof(BoxCollider));
			xz.trueParkingSpace01 = Make("Bay1"); xz.trueParkingSpace02 = Make("Bay2"); pos2 = Make("ConstructionPos02");
			MakeArrow(Kid("Pos", Make("Site")).transform);
		});
		// The rubbish piece's collider material, whose dynamicFriction the job changes during the
		// dump.
		var friction = xz.rubbish.GetComponentInChildren<BoxCollider>().material;
		EngineHost.Step();
		Send(xz, "ForwardCar");
		Assert.False(Game.isCanControll);
		EngineHost.Advance(5.2f);
		// After 5.2 s the digger has reached the end of the spline, the shovel is lifting, and the
		// rubbish is parented to the car.
		Assert.True(fs.CurrentTF >= 0.99f); Assert.Equal(3, shovel.dir); Assert.Same(car.transform, xz.rubbish.transform.parent);
		Near(0.1f, friction.dynamicFriction, 0.001f); Assert.Equal(Vector3.zero, xz.trueParkingSpace01.transform.localScale);
		EngineHost.Advance(3.5f);
		// 3.5 s later the shovel turns back and friction rises from 0.1 to 0.5, while control
		// stays with the job.
		Assert.Equal(-3, shovel.dir); Near(0.5f, friction.dynamicFriction, 0.001f); Assert.False(Game.isCanControll);
		EngineHost.Advance(5);
		// With PingPong clamping the digger heads back and sits mid-spline when control returns;
		// the arrow points at ConstructionPos02.
		Assert.True(Game.isCanControll); Assert.InRange(fs.CurrentTF, 0.2f, 0.9f); Assert.Same(pos2.transform, arrow.target);
		Assert.Equal(Vector3.one, xz.trueParkingSpace01.transform.localScale); Assert.True(xz.trueParkingSpace02);
		EngineHost.Advance(3.5f);
		// A destroyed Unity object tests false, so this checks that the second bay was removed
		// once the digger was back near the start.
		Assert.False(xz.trueParkingSpace02); Assert.True(fs.CurrentTF <= 0.1f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J21_AmbulanceRescue()
	{
		Ambulanceman am = null; FinalTrueDropPoint drop = null;
		// Two-point spline four units along x, used for each walking path.
		CurvySpline Path(string n)
		{
			var s = C<CurvySpline>(n); Kid("a", s.gameObject, typeof(CurvySplineSegment)); Kid("b", s.gameObject, typeof(CurvySplineSegment)).transform.position = new Vector3(4, 0, 0);
			return s;
		}
		City(() =>
		{
			am = C<Ambulanceman>("Ambulancemans"); am.tag = "Ambulancemans";
			am.doctorAni = am.doctor = C<Animator>("Doctor", typeof(FollowSpline)); am.nurseAni = am.nurse = C<Animator>("Nurse", typeof(FollowSpline));
			am.female02 = Make("Female"); am.rescueScene = Make("Rescue"); am.stretcher = Make("Stretcher"); am.winObj = win;
			am.path02 = am.stretcher.AddComponent<FollowSpline>(); am.path02.Spline = Path("path02");
			am.doctorPath_go = Path("dg"); am.nursePath_go = Path("ng"); am.doctorPath_come = Path("dc"); am.nursePath_come = Path("nc");
			drop = C<FinalTrueDropPoint>("Drop"); drop.isAcitve = true; drop.stopCube = C<StopCube>("cube"); drop.marking = Make("Mark");
		});
		EngineHost.Step();
		// Doctor and stretcher start hidden.
		Assert.False(am.doctorAni.gameObject.activeSelf || am.stretcher.activeSelf);
		Send(am, "AmbulancemanMove");
		Assert.False(Game.isCanControll); Assert.True(am.nurseAni.gameObject.activeSelf);
		// The nurse walks out, the rescue scene shows, then the nurse comes back and control
		// returns, each at its own time.
		EngineHost.Advance(2.1f);
		Assert.True(am.rescueScene.activeSelf); Assert.False(am.nurseAni.gameObject.activeSelf);
		EngineHost.Advance(2);
		Assert.False(am.rescueScene.activeSelf); Assert.True(am.nurseAni.gameObject.activeSelf);
		EngineHost.Advance(2.2f);
		Assert.True(Game.isCanControll); Assert.False(am.nurseAni.gameObject.activeSelf);
		Send(drop.stopCube, "OnTriggerEnter", carBox);
		// 26 frames of contact on the drop point's stop cube complete the drop.
		for (int i = 0; i < 26; i++) { Send(drop.stopCube, "OnTriggerStay", carBox); EngineHost.Step(); }
		// The marking shrinks to zero, the stretcher appears and the job takes control.
		Assert.Equal(Vector3.zero, drop.marking.transform.localScale); Assert.True(am.stretcher.activeSelf); Assert.False(Game.isCanControll);
		EngineHost.Advance(2.5f);
		// The win follows 2.5 s later, with one win screen and the win sound.
		Assert.True(Game.isWin); Assert.Equal(1, Wins); Assert.Equal("win", AudioController.LastSound);
		Assert.Empty(EngineHost.Exceptions);
	}
}
