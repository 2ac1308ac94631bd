/*
 * Tests for helicopter, follow-camera, UI, scroll, animation, packet and small-script components,
 * each run inside the EngineHost scene. Each test builds its objects in a BuildScene callback,
 * then drives frames with Step or Advance and feeds input through the Input stubs. Heli builds the
 * shared level-2-style helicopter scene that several tests start from, and Scroll builds a scroll
 * view for the scroll tests. Most tests end by asserting that EngineHost recorded no exceptions,
 * so a fault thrown inside any component fails the test even when every other assertion passes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
	/// <summary>
	/// Creates a GameObject named after T through Make, places it at the given world position (the
	/// origin by default), and returns its T component.
	/// </summary>
	static T Add<T>(Vector3 at = default) where T : Component
	{
		var g = Make(typeof(T).Name, typeof(T));
		g.transform.position = at;
		return g.GetComponent<T>();
	}

	/// <summary>
	/// Builds a child with the given components under p; SetParent with false keeps local values,
	/// so the child sits at the parent's origin instead of keeping a world pose.
	/// </summary>
	static GameObject Kid(GameObject p, string n, params Type[] t)
	{
		var g = Make(n, t);
		g.transform.SetParent(p.transform, false);
		return g;
	}

	/// <summary>
	/// Vector check by distance, not per axis: with the default tolerance of 0.01, a result of (0,
	/// 0, 4.165) against an expected (0, 0, 4.16) passes.
	/// </summary>
	static void Near(Vector3 e, Vector3 a, float tol = 0.01f) => Assert.True((e - a).magnitude < tol, $"{e} != {a}");

	// Scene City: the level prefab with its helicopter (yawed 90, at height 2), UI_Game, the follow cameras.
	static UI_Game Heli(int level)
	{
		// The level is set before the scene is built, so anything that reads Game.curLevel while
		// the scene builds already sees the requested level.
		Game.curLevel = level;
		UI_Game ui = null;
		EngineHost.BuildScene(() =>
		{
			var lv = Make("Level");
			// The helicopter child carries the Plane tag, and its smoke, rotor, audio and arrow
			// references are all wired by hand, because nothing else in the scene fills them.
			var h = Kid(lv, "Heli07", typeof(Rigidbody), typeof(ConstantForce), typeof(AudioSource), typeof(Helicopter));
			h.tag = "Plane";
			h.transform.localPosition = new Vector3(0, 2, 0);
			h.transform.localEulerAngles = new Vector3(0, 90, 0);
			var hc = h.GetComponent<Helicopter>();
			hc.smoke = new[] { Kid(h, "S"), Kid(h, "S"), Kid(h, "S") };
			hc.airscrew01 = Kid(h, "A").transform;
			hc.airscrew02 = Kid(h, "B").transform;
			hc.airscrewAudio = h.GetComponent<AudioSource>();
			hc.arrow = Kid(h, "Arrow", typeof(ArrowTest)).transform;
			Kid(hc.arrow.gameObject, "Mesh", typeof(MeshRenderer));
			// The level object is stored as a prefab under "Level/Level" plus the number; for
			// example, Heli(6) registers "Level/Level6".
			EngineHost.RegisterPrefab("Level/Level" + level, lv);
			ui = Add<UI_Game>();
			var cam = Kid(ui.gameObject, "Camera", typeof(Camera));
			cam.tag = "MainCamera";
			cam.GetComponent<Camera>().orthographic = true;
			var img = Add<Image>();
			// All six progress-bar fields share one Image; the tests only need the references to
			// be non-null.
			foreach (var f in new[] { "progressBar", "p_img", "p_bg", "progressBar02", "p_img02", "p_bg02" }) Set(ui, f, img);
			ui.gasButton = Make("Gas", typeof(tk2dSprite), typeof(tk2dButton)).GetComponent<tk2dButton>();
			ui.breakeButton = Make("Brake", typeof(tk2dSprite), typeof(tk2dButton)).GetComponent<tk2dButton>();
			ui.sf = Add<SmoothFollow>();
			Kid(ui.sf.gameObject, "AnchorPoint");
			ui.upAndDownBtn = Add<tk2dUIItem>();
			ui.joyStick = Make("Joy");
			// Cam3D holds SmoothFollow_C and Test04 together; the camera tests reach it through
			// SmoothFollow_C.instance, not through a local reference.
			Make("Cam3D", typeof(Camera), typeof(SmoothFollow_C), typeof(Test04), typeof(ChangeViewBtns));
			Make("View").tag = "ChangeCamera";
		});
		return ui;
	}

	[Fact]
	public void J25_FollowCameras()
	{
		Heli(2);
		var heli = UI_Game.instance.helicopter.transform;
		// The ChangeCamera object is looked up now, while it is still active, so the test can
		// still check it after a button press hides it.
		GameObject car = null, view = GameObject.FindGameObjectWithTag("ChangeCamera"), pin = null;
		CameraFollow god = null;
		Transform v = null, t1 = null, t2 = null, t4 = null;
		Camera cam = null;
		EngineHost.BuildScene(() =>
		{
			car = Make("Car", typeof(Rigidbody), typeof(AudioSource), typeof(Car));
			car.tag = "Car";
			car.transform.position = new Vector3(10, 0, 10);
			var cc = car.GetComponent<Car>();
			cc.motoSound = car.GetComponent<AudioSource>();
			// All four wheel fields point at one WheelCollider child.
			cc.wfl = cc.wfr = cc.wbl = cc.wbr = Kid(car, "W", typeof(WheelCollider)).GetComponent<WheelCollider>();
			god = Add<CameraFollow>(new Vector3(30, 0, 10));
			god.target = car;
			god.godPoint = Make("GodPoint");
			god.godPoint.transform.position = new Vector3(10, 10, 10);
			god.changeValue = 5;
			god.isGod = true;
			var vc = Add<VehicleSmoothCameraControl>();
			vc.upOffset = 3;
			vc.upfreshInterval = 1;
			v = vc.transform;
			cam = Make("CarCam", typeof(Camera), typeof(CameraConfig), typeof(CameraCullByDistanceWithLayer)).GetComponent<Camera>();
			cam.GetComponent<CameraCullByDistanceWithLayer>().cullDistance[9] = 50;
			var a = Add<Test01>();
			a.car = cc;
			t1 = a.transform;
			var b = Add<Test02>(new Vector3(10, 0, 0));
			b.car = cc;
			t2 = b.transform;
			var c = Add<Test03>();
			c.ooo = car;
			c.obj = pin = Make("Pinned");
			var d = Add<Test04_v2>();
			d.target = car.transform;
			t4 = d.transform;
		});
		// Puts the god camera into its god mode before the first frame; the expected position (15,
		// 10, 10) lies between its start (30, 0, 10) and godPoint (10, 10, 10) at the godPoint's
		// height.
		god.SetIn();
		EngineHost.Step();
		var f = SmoothFollow_C.instance;
		// On level 2 the heli camera is expected to sit 30 units from the helicopter with pitch 29
		// and yaw 71, which is 90 (the helicopter's yaw) minus 19.
		Assert.Equal(30, Vector3.Distance(f.transform.position, heli.position), 3);
		Assert.Equal(29, f.transform.eulerAngles.x, 2);
		Assert.Equal(71, f.transform.eulerAngles.y, 2);
		Near(new Vector3(0, 0, 4.16f), heli.GetComponent<Helicopter>().arrow.localPosition);
		Near(new Vector3(15, 10, 10), god.transform.position);
		// The vehicle camera is expected at the car position (10, 0, 10) raised by upOffset 3.
		Near(new Vector3(10, 3, 10), v.position);
		Assert.Equal(1.6666f, cam.aspect);
		Assert.Equal(50, cam.layerCullDistances[9]);
		Near(car.transform.position, t1.position);
		Near(car.transform.position, pin.transform.position);
		Near(new Vector3(0.2f, 0, 0.2f), t4.position);
		// Moving the helicopter and running 100 frames checks that the follow camera catches up to
		// the same 30-unit distance and keeps its yaw.
		heli.position += new Vector3(5, 1, 0);
		EngineHost.Step(100);
		Assert.Equal(30, Vector3.Distance(f.transform.position, heli.position), 3);
		Assert.Equal(71, f.transform.eulerAngles.y, 2);
		Near(Vector3.forward, t2.forward);
		var btn = Add<tk2dUIItem>();
		btn.messageTarget = f.gameObject;
		btn.clickMessage = "PressBtn06";
		// Press delivers clickMessage to messageTarget; PressBtn06 is expected to hide the
		// ChangeCamera object, and PressBtn03 to show it again and load the (10, 180, 2) preset.
		btn.Press();
		Assert.False(view.activeSelf);
		btn.clickMessage = "PressBtn03";
		btn.Press();
		Assert.True(view.activeSelf);
		Assert.Equal((10f, 180f, 2f), (f.modify_x, f.modify_y, f.modify_distance));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SmoothFollow_PresetByName_MissingNameKeepsCamera()
	{
		var ui = Heli(2);
		// The distance of 12 set here differs from Camera1's 10, so the first assertion can tell
		// whether the preset's distance was applied.
		ui.sf.distance = 12;
		ui.sf.cameraList.Add(new SmoothFollowData { name = "Camera1", distance = 10 });
		ui.sf.cameraList.Add(new SmoothFollowData { name = "Camera3", distance = 20, height = 8 });
		var btn = Add<tk2dUIItem>();
		btn.messageTarget = ui.gameObject;
		btn.clickMessage = "PressChangeViewBtn";
		// Horizontal camera-to-helicopter distance; dropping y keeps the preset's height from
		// affecting the distance check.
		float Flat() { var d = ui.sf.transform.position - UI_Game.instance.helicopter.transform.position; d.y = 0; return d.magnitude; }
		EngineHost.Step();
		btn.Press();
		EngineHost.Step();
		// The first press is expected to select Camera1 by name while the distance stays at 12,
		// not Camera1's 10; the second is expected to apply Camera3's distance 20 and height 8.
		Assert.Equal(("Camera1", 12f), (ui.sf.cameraName, ui.sf.distance));
		Assert.Equal(12, Flat(), 3);
		btn.Press();
		EngineHost.Step();
		Assert.Equal(("Camera3", 20f, 8f), (ui.sf.cameraName, ui.sf.distance, ui.sf.height));
		Assert.Equal(20, Flat(), 3);
		Assert.True(UI_Game.instance.helicopter.arrow.GetComponentInChildren<MeshRenderer>().enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(1, 35, -31)]
	[InlineData(6, 43, -21)]
	[InlineData(4, 41, 48)]
	[InlineData(69, 80, -146)]
	public void SmoothFollowC_PresetPerLevel(int level, float pitch, float yaw)
	{
		Heli(level);
		EngineHost.Step();
		var f = SmoothFollow_C.instance;
		Assert.Equal((pitch, yaw), (f.modify_x, f.modify_y));
		Assert.Equal(0, Mathf.DeltaAngle(f.transform.eulerAngles.x, pitch), 2);
		// The helicopter is yawed 90, so the expected camera yaw is 90 plus the preset yaw; for
		// level 1, that is 90 - 31 = 59. DeltaAngle compares across the 0/360 wrap.
		Assert.Equal(0, Mathf.DeltaAngle(f.transform.eulerAngles.y, 90 + yaw), 2);
	}

	[Theory]
	[InlineData(true, -72, 39)]
	[InlineData(true, -720, 80)]
	[InlineData(true, 720, 10)]
	[InlineData(false, -72, 29)]
	public void Test04_PitchClampedWhileDragging(bool onTouchArea, float dy, float pitch)
	{
		Heli(2);
		EngineHost.Step();
		// Test04 switches itself off in Start and nothing in the game turns it on: the host does.
		SmoothFollow_C.instance.GetComponent<Test04>().enabled = true;
		// OnTouchDown marks the touch area as pressed; in the false case it is skipped, and the
		// pitch is expected to stay at level 2's 29.
		if (onTouchArea) UI_Game.instance.SendMessage("OnTouchDown");
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(640, 360) });
		EngineHost.Step();
		// In the data, a drag of -72 pixels raises the pitch from 29 to 39, a drag of -720 is
		// capped at 80, and +720 is capped at 10.
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(640, 360 + dy) });
		EngineHost.Step();
		Assert.Equal(pitch, SmoothFollow_C.instance.modify_x, 3);
	}

	[Fact]
	public void J26_DecorativeMotion()
	{
		Heli(2);
		HotweenAc spin = null, bob = null, face = null;
		Transform wheel = null, pole = null, cubeA = null, cubeB = null, seq = null, lan = null;
		ScaleTool scale = null;
		FlashControl flash = null;
		FlashControlScale fs = null;
		ButtonDownControl press = null;
		Test_truck truck = null;
		LevelWindow win = null;
		Yan yan = null;
		wheelbang wb = null;
		EngineHost.BuildScene(() =>
		{
			spin = Add<HotweenAc>();
			spin.type = HotweenAc.AcType.Rotate;
			bob = Add<HotweenAc>(Vector3.up);
			bob.type = HotweenAc.AcType.UpAndDown;
			face = Add<HotweenAc>(new Vector3(0, 2, 10));
			wheel = Add<RotateWheel>().transform;
			scale = Add<ScaleTool>();
			scale.durationTime = 1;
			pole = Add<StopPole>().transform;
			flash = Make("Flash", typeof(MeshRenderer), typeof(FlashControl)).GetComponent<FlashControl>();
			fs = Add<FlashControlScale>();
			fs.transform.localScale = Vector3.one * 2;
			lan = Add<AutoLan>().transform;
			press = Add<ButtonDownControl>();
			press.buttonDownFlag = true;
			press.btnDownRotation = new Vector3(30, 0, 0);
			truck = Add<Test_truck>();
			truck.aa = new Material();
			truck.speed = 15;
			var basics = Add<Basics>();
			basics.cubeA = cubeA = Make("A").transform;
			basics.cubeB = cubeB = Make("B").transform;
			Add<Sequences>().target = seq = Make("Seq").transform;
			win = Add<LevelWindow>();
			yan = Make("Yan", typeof(ParticleSystem), typeof(Yan)).GetComponent<Yan>();
			yan.yan = yan.GetComponent<ParticleSystem>();
			var ground = Add<BoxCollider>(new Vector3(20, 0, 0));
			ground.size = new Vector3(10, 1, 10);
			wb = Add<wheelbang>();
			wb.CorrespondingCollider = Add<WheelCollider>(new Vector3(20, 1, 0));
			wb.CorrespondingCollider.rpm = 100;
		});
		// Show is sent before any frame runs, so the window's motion starts on the same frames as
		// the other decorative parts.
		win.SendMessage("Show");
		EngineHost.Step(3);
		// Expectations in the data: the texture offset reads 0.9 after 3 frames and 0.6 after 6,
		// which is 0.1 lower for each frame.
		Assert.Equal(0.9f, truck.aa.mainTextureOffset.y, 4);
		EngineHost.Step(3);
		Assert.Equal(0.6f, truck.aa.mainTextureOffset.y, 4);
		Assert.False(flash.GetComponent<Renderer>().enabled);
		EngineHost.Step(44);
		// After 50 frames in total, each decorative part is checked at its expected pose; the
		// loose angle limits allow for the tweens' easing.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 180, 0), spin.transform.localRotation) < 4);
		Assert.Equal(0.6f, bob.transform.localPosition.y, 1);
		Near(Vector3.back, face.transform.forward);
		Assert.True(Quaternion.Angle(Quaternion.Euler(180, 0, 0), wheel.localRotation) < 1);
		Near(new Vector3(1.05f, 0.95f, 1), scale.transform.localScale);
		Near(Vector3.one * 2, fs.localScale);
		Assert.InRange(lan.localEulerAngles.y, 219.5f, 300.5f);
		Near(new Vector3(8, 0, 0), press.currentRotation);
		Near(new Vector3(-2, 2, 0), cubeA.position);
		Near(new Vector3(-2, 2, 0), cubeB.position);
		Assert.Equal(2, seq.position.y, 2);
		Assert.Equal(135, seq.eulerAngles.y, 0);
		Near(new Vector3(4.53f, 0, -15), win.transform.position);
		Assert.Equal(20, yan.yan.emissionRate);
		Near(new Vector3(20, 1, 0), wb.transform.position);
		// The wheel is expected to copy its collider's position, and to spin with its rpm of 100
		// about its own axis plus a 90-degree roll.
		Assert.True(Quaternion.Angle(Quaternion.Euler(588, 0, 90), wb.transform.rotation) < 1);
		Assert.Equal(0, pole.localEulerAngles.y);
		// The stop pole is still at 0 after 50 frames and is expected to have turned to 270
		// degrees after another 6.5 seconds.
		EngineHost.Advance(6.5f);
		Assert.Equal(270, pole.localEulerAngles.y, 1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J27_TouchHelpers()
	{
		GameObject model = null;
		tk2dUIItem item = null;
		EngineHost.BuildScene(() =>
		{
			var cam = Make("Cam", typeof(Camera), typeof(SliderTouch));
			cam.tag = "MainCamera";
			cam.GetComponent<Camera>().orthographic = true;
			Add<TouchGesture>().obj = model = Make("Model");
			item = Make("Btn", typeof(tk2dUIItem), typeof(tk2dUIItemTool01)).GetComponent<tk2dUIItem>();
		});
		// Pressing at the screen point (640, 360) and then dragging 72 pixels right is expected to
		// turn the model 10 degrees in yaw.
		Input.SetMousePosition(new Vector3(640, 360));
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Input.SetMousePosition(new Vector3(712, 360));
		EngineHost.Step();
		Assert.Equal(10, model.transform.localEulerAngles.y, 2);
		// Eight downward steps of 72 pixels would give 80 degrees at the same rate; the expected
		// 70 shows the pitch being capped, while the yaw stays at 10.
		for (int i = 1; i <= 8; i++)
		{
			Input.SetMousePosition(new Vector3(712, 360 - 72 * i));
			EngineHost.Step();
		}
		Assert.Equal(70, model.transform.localEulerAngles.x, 2);
		Assert.Equal(10, model.transform.localEulerAngles.y, 2);
		// Pressing the helper's UI item is expected to switch the slider touch off, and releasing
		// it to switch it back on.
		item.Down();
		Assert.False(Game.SliderTouchIsActive);
		item.Up();
		Assert.True(Game.SliderTouchIsActive);
		Input.SetMouseButton(0, false);
		EngineHost.Step(5);
		Assert.Empty(EngineHost.Exceptions);
	}

	static ScrollRectAdjust Scroll(float content)
	{
		ScrollRectAdjust a = null;
		EngineHost.BuildScene(() =>
		{
			a = Make("View", typeof(RectTransform), typeof(ScrollRect), typeof(ScrollRectAdjust)).GetComponent<ScrollRectAdjust>();
			var c = (RectTransform)Kid(a.gameObject, "Content", typeof(RectTransform)).transform;
			c.sizeDelta = new Vector2(400, content);
			// The content is anchored and pivoted at its top centre, so anchoredPosition.y is how
			// far the content has scrolled down from the top.
			c.anchorMin = c.anchorMax = c.pivot = new Vector2(0.5f, 1);
			a.scrollRect = a.GetComponent<ScrollRect>();
			a.scrollRect.content = a.contentRectTransform = c;
			a.scrollRect.horizontal = false;
			a.scrollRectRectTransform = (RectTransform)a.transform;
			a.scrollRectRectTransform.sizeDelta = new Vector2(400, 400);
		});
		return a;
	}

	[Theory]
	[InlineData(1000, 610, false)]
	[InlineData(1000, 611, true)]
	[InlineData(300, -40, false)]
	[InlineData(300, -39, true)]
	public void ScrollRect_OutOfRangePastFarEnd(float content, float y, bool outside)
	{
		var a = Scroll(content);
		a.scrollRect.content.anchoredPosition = new Vector2(0, y);
		EngineHost.Step();
		Assert.Equal(outside, a.inOutRangeState);
	}

	[Fact]
	public void ScrollRect_EventOncePerOvershoot()
	{
		var a = Scroll(1000);
		int sent = 0;
		a.requestMoreContensEvent.AddListener(() => sent++);
		var c = a.scrollRect.content;
		c.anchoredPosition = new Vector2(0, 700);
		// With timeScale at 0, the events below are still expected to fire, so the component's
		// timing must not depend on scaled time.
		Time.timeScale = 0;
		EngineHost.Advance(2);
		Assert.Equal(1, sent);
		// Moving back inside the range and then overshooting again is expected to send a second
		// event, but only after more than 0.4 seconds past the earlier 2.
		c.anchoredPosition = new Vector2(0, 300);
		EngineHost.Step();
		c.anchoredPosition = new Vector2(0, 700);
		EngineHost.Advance(0.4f);
		Assert.Equal(1, sent);
		EngineHost.Advance(0.2f);
		Assert.Equal(2, sent);
		var bar = Add<CanvasGroup>();
		Set(a, "autoHideScrollbarCanvasGroup", bar);
		a.ResetAutoHideTimeLeft();
		// After a reset of the hide timer, the bar is expected to be fully visible at 3.5 seconds
		// and at half alpha at 4.5 seconds.
		EngineHost.Advance(3.5f);
		Assert.Equal(1, bar.alpha);
		EngineHost.Advance(1);
		Assert.Equal(0.5f, bar.alpha, 2);
	}

	[Theory]
	[InlineData(Scrollbar.Direction.LeftToRight, 500, 1)]
	[InlineData(Scrollbar.Direction.LeftToRight, -30, 0.375f)]
	[InlineData(Scrollbar.Direction.RightToLeft, -30, 0.625f)]
	[InlineData(Scrollbar.Direction.TopToBottom, 60, 0.25f)]
	public void Scrollbar_ValueFromHandleAndBack(Scrollbar.Direction dir, float at, float value)
	{
		ScrollbarAdjust a = null;
		EngineHost.BuildScene(() =>
		{
			var bar = Make("Bar", typeof(RectTransform), typeof(Scrollbar), typeof(ScrollbarAdjust));
			((RectTransform)bar.transform).sizeDelta = new Vector2(300, 300);
			var h = (RectTransform)Kid(Kid(bar, "Area", typeof(RectTransform)), "Handle", typeof(RectTransform), typeof(Image)).transform;
			a = bar.GetComponent<ScrollbarAdjust>();
			a.scrollbar = bar.GetComponent<Scrollbar>();
			a.scrollbar.direction = dir;
			a.scrollbar.handleRect = a.handle = h;
			a.scrollBarRect = (RectTransform)bar.transform;
		});
		EngineHost.Step();
		// Unity orders the directions LeftToRight, RightToLeft, BottomToTop, TopToBottom: the
		// first two are horizontal, and the odd values are the reversed ones.
		bool x = dir < Scrollbar.Direction.BottomToTop;
		float sign = (int)dir % 2 == 0 ? 1 : -1;
		Vector2 Pos() => a.targetCloneHandle.anchoredPosition;
		Assert.False(a.handle.GetComponent<Image>().enabled);
		Assert.Same(a.targetCloneHandle.GetComponent<Image>(), a.scrollbar.targetGraphic);
		// The handle travels from -120 to 120 on the 300 bar; it is expected to start at the
		// value-0 end, which is -120 for normal directions and 120 for reversed ones.
		Assert.Equal(-120 * sign, x ? Pos().x : Pos().y, 3);
		var e = new PointerEventData { position = x ? new Vector2(at, 0) : new Vector2(0, at) };
		a.OnPointerDown(e);
		EngineHost.Step();
		// Expected value for LeftToRight at -30: (-30 + 120) / 240 = 0.375; the reversed direction
		// gives 1 - 0.375 = 0.625, and 500 is clamped to 1.
		Assert.Equal(value, a.scrollbar.value, 4);
		a.OnPointerUp(e);
		EngineHost.Step();
		// After release, the clone handle is expected at the pressed point, clamped into
		// -120..120.
		Near(x ? new Vector2(Mathf.Clamp(at, -120, 120), 0) : new Vector2(0, Mathf.Clamp(at, -120, 120)), Pos());
		// A full-size bar is expected to give the same value on press.
		a.scrollbar.size = 1;
		a.OnPointerDown(e);
		EngineHost.Step();
		Assert.Equal(value, a.scrollbar.value, 4);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J28_Characters()
	{
		AnimatorIKControl ik = null;
		GameObject guy = null;
		Transform bone = null;
		EngineHost.BuildScene(() =>
		{
			ik = Make("IK", typeof(Animator), typeof(AnimatorIKControl)).GetComponent<AnimatorIKControl>();
			ik.animator = ik.GetComponent<Animator>();
			ik.ikActive = true;
			ik.rightHandTransform = Make("R", typeof(MeshRenderer)).transform;
			ik.leftHandTransform = Make("L", typeof(MeshRenderer)).transform;
			ik.rightHandTransform.position = new Vector3(1, 2, 3);
			guy = Make("Guy", typeof(Animation), typeof(CharacterController), typeof(RootMotionComputer), typeof(RootMotionCharacterControl));
			guy.GetComponent<RootMotionComputer>().rootBone = bone = Kid(guy, "Hips").transform;
		});
		EngineHost.Step();
		var an = ik.animator;
		// The hand markers are expected to have their renderers turned off; the right-hand IK goal
		// follows its marker at weight 1 until IK is turned off.
		Assert.False(ik.leftHandTransform.GetComponent<Renderer>().enabled);
		Assert.Equal(new Vector3(1, 2, 3), an.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(1, an.GetIKPositionWeight(AvatarIKGoal.RightHand));
		ik.ikActive = false;
		EngineHost.Step();
		Assert.Equal(0, an.GetIKPositionWeight(AvatarIKGoal.RightHand));
		var anim = guy.GetComponent<Animation>();
		Assert.True(anim.IsPlaying("Idle"));
		Input.SetKey(KeyCode.W, true);
		EngineHost.Step();
		Assert.Equal((1f, 0f), (anim["Walk"].weight, anim["Run"].weight));
		Input.SetKey(KeyCode.LeftShift, true);
		// The root bone's forward offset of 0.5 is expected to move the character by 0.5, while
		// the bone itself goes back to zero.
		bone.localPosition = new Vector3(0, 0, 0.5f);
		EngineHost.Step();
		Assert.Equal((0f, 1f), (anim["Walk"].weight, anim["Run"].weight));
		Near(new Vector3(0, 0, 0.5f), guy.transform.position);
		Near(Vector3.zero, bone.localPosition);
		Input.SetKey(KeyCode.D, true);
		// Holding D for one second is expected to turn the character to yaw 90.
		EngineHost.Advance(1);
		Assert.Equal(90, guy.transform.eulerAngles.y, 1);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J29_PacketId()
	{
		var p = new NetPacket();
		// After SetIDOnly, the id reads back unchanged and _length, read through the Get helper,
		// is expected to be 6.
		p.SetIDOnly(0xBEEF);
		p.TOID(out ushort id);
		Assert.Equal(0xBEEF, id);
		Assert.Equal(6, Get<int>(p, "_length"));
		var s = new NetBitStream { BYTES = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
		// Copying 8 stream bytes is expected to set _length to 8, and TOID then reads the id from
		// bytes 5 and 6 of the copied data.
		p.CopyBytes(s);
		Assert.Equal(s.BYTES, p.bytes.Take(8));
		Assert.Equal(8, Get<int>(p, "_length"));
		p.TOID(out id);
		Assert.Equal(BitConverter.ToUInt16(new byte[] { 5, 6 }), id);
	}

	[Fact]
	public void J30_SmallScripts()
	{
		var log = new StringWriter();
		var console = Console.Out;
		// Console output is captured because several scripts here are checked only through what
		// they print; the finally block puts the old writer back.
		Console.SetOut(log);
		try
		{
			CurvySplineCustom c = null;
			GameObject all = null;
			EngineHost.BuildScene(() =>
			{
				c = Add<CurvySplineCustom>();
				c.targetCurvySpline = c.gameObject.AddComponent<CurvySpline>();
				for (int i = 0; i < 3; i++) Kid(c.gameObject, "CP" + i, typeof(CurvySplineSegment)).transform.position = new Vector3(i * 10, 0, 0);
				all = Make("All", typeof(MapsCtrl), typeof(SceneStatic), typeof(Test02_v2), typeof(Test03_v2), typeof(Test05), typeof(CubeTest),
					typeof(LoadingWidgetInstance), typeof(SetEnglishVersion), typeof(TweenSaver), typeof(UI_Conver_new01));
			});
			// The painted point (12, 0, 1) lies nearest CP1 at (10, 0, 0) among the points spaced
			// 10 apart along x.
			c.paintedPosition = new Vector3(12, 0, 1);
			c.CheckNearestPoint();
			Assert.Equal("CP1", c.nearstPoint.name);
			((Test01_v2)all.GetComponent<Test02_v2>()).UpadateAi();
			all.SendMessage("PressStartBtn");
			// After 4.9 seconds the "afag" line must not have appeared yet; it is expected between
			// 4.9 and 5.1 seconds.
			EngineHost.Advance(4.9f);
			Assert.Contains("Test02_v2UpadateAi", log.ToString());
			Assert.Contains("10" + Environment.NewLine, log.ToString());
			Assert.DoesNotContain("afag", log.ToString());
			EngineHost.Advance(0.2f);
			Assert.Contains("afagggggggggggggggg", log.ToString());
			Assert.Empty(EngineHost.Exceptions);
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
