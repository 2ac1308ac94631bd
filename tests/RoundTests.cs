/*
 * Drives whole rounds of the helicopter game. Each test calls City to build the level, helicopter,
 * HUD, overlays and hint objects by hand. It then moves time with EngineHost.Advance or Step,
 * feeds presses and input, and checks components, PlayerPrefs, audio and scene loads. City stores
 * the built parts in the test's fields, so those fields are only valid after City has run. Overlay
 * makes the pause, win and lose screens as tagged prefabs, and Btn later finds their live buttons
 * by tag and click message.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	UI_Game ui;
	Helicopter heli;
	GameTime gt;
	SmoothFollow sf;
	GameObject joy, win;
	GameObject[] hints;
	tk2dUIItem pauseBtn, viewBtn, upDown;
	tk2dTextMesh min, sec, speed, alt;

	/// <summary>
	/// Puts the new object under p so that hierarchy lookups such as GetComponentInChildren and
	/// transform.Find reach it; no position is set here.
	/// </summary>
	static GameObject Child(GameObject p, string name, params Type[] t)
	{
		var g = Make(name, t);
		g.transform.parent = p.transform;
		return g;
	}

	/// <summary>
	/// The button's object name and click message are the same string. Clicks go to target, or to
	/// the parent when no target is given.
	/// </summary>
	static tk2dUIItem Item(GameObject p, string click, GameObject target = null)
	{
		var i = Child(p, click, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		i.messageTarget = target ?? p;
		i.clickMessage = click;
		return i;
	}

	/// <summary>
	/// The overlay is tagged with its own type name so that FindWithTag locates the live copy, and
	/// its bg field is given the box collider. Every overlay gets all five buttons. When buttons is
	/// passed, as for the win screen, they are parented there but still send to the overlay.
	/// </summary>
	static GameObject Overlay(Type t, GameObject buttons = null)
	{
		var o = Make(t.Name, t, typeof(BoxCollider));
		o.tag = t.Name;
		Set(o.GetComponent(t), "bg", o.GetComponent<BoxCollider>());
		foreach (var b in new[] { "PressContinueBtn", "PressNextLevelBtn", "PressReStartBtn", "PressSelectLevelBtn", "PressMainmenuBtn" })
			Item(buttons ?? o, b, o);
		return o;
	}

	/// <summary>
	/// The true argument also searches inactive children, because the win screen's button container
	/// starts hidden. First throws when no button carries that message.
	/// </summary>
	static tk2dUIItem Btn(string overlay, string click) =>
		GameObject.FindWithTag(overlay).GetComponentsInChildren<tk2dUIItem>(true).First(i => i.clickMessage == click);

	/// <summary>
	/// Tests use this count of live lose screens to prove that a loss shows exactly one, or none
	/// after a win.
	/// </summary>
	static int Loses() => GameObject.FindGameObjectsWithTag("UI_Lose").Length;

	/// <summary>
	/// A fresh object with the given tag is made on every call and wrapped as the other side of an
	/// OnCollisionEnter.
	/// </summary>
	static Collision Hit(string tag)
	{
		var g = Make("Other");
		g.tag = tag;
		return new Collision { gameObject = g };
	}

	/// <summary>
	/// Game.curLevel is set before the scene is built. The helicopter is read from ui.helicopter
	/// afterwards, and J07 expects it to sit under the clone of the level prefab registered here.
	/// </summary>
	void City(int level, string camera = "Camera1")
	{
		Game.curLevel = level;
		EngineHost.BuildScene(() =>
		{
			var lv = Make("Level" + level);
			var h = Child(lv, "Helicopter", typeof(Rigidbody), typeof(ConstantForce), typeof(AudioSource), typeof(Helicopter), typeof(HitOther02));
			h.tag = "Plane";
			var hp = h.GetComponent<Helicopter>();
			// Each part is written to the field of the same name. The arrow gets a mesh child
			// because J07 checks its MeshRenderer for each camera.
			foreach (var n in new[] { "airscrew01", "airscrew02", "wfr", "wfl", "wb", "arrow" })
				Set(hp, n, Child(h, n).transform);
			Child(hp.arrow.gameObject, "mesh", typeof(MeshRenderer));
			hp.smoke = new[] { Child(h, "s0"), Child(h, "s1"), Child(h, "s2") };
			hp.airscrewAudio = h.GetComponent<AudioSource>();
			EngineHost.RegisterPrefab("Level/Level" + level, lv);
			EngineHost.RegisterPrefab("boom", Make("boom"));
			// The lose screen is only registered, not placed, so Loses stays 0 until a loss
			// creates one.
			EngineHost.RegisterPrefab("UI_Lose", Overlay(typeof(UI_Lose)));

			var u = Make("UI", typeof(Camera), typeof(UI_Game), typeof(GameTime), typeof(AirAndAlt));
			u.tag = "MainCamera";
			u.GetComponent<Camera>().orthographic = true;
			ui = u.GetComponent<UI_Game>();
			gt = ui.gameTime = u.GetComponent<GameTime>();
			ui.gasButton = Child(u, "gas", typeof(tk2dSprite), typeof(tk2dButton)).GetComponent<tk2dButton>();
			ui.breakeButton = Child(u, "brake", typeof(tk2dSprite), typeof(tk2dButton)).GetComponent<tk2dButton>();
			foreach (var n in new[] { "progressBar", "p_img", "p_bg", "progressBar02", "p_img02", "p_bg02" })
				Set(ui, n, Child(u, n, typeof(Image)).GetComponent<Image>());
			var c = Child(u, "Camera", typeof(SmoothFollow));
			Child(c, "AnchorPoint");
			sf = ui.sf = c.GetComponent<SmoothFollow>();
			sf.cameraName = camera;
			// The list order fixes the view cycle, which J07 shows as Camera1, Camera2, Camera3
			// and back to Camera1.
			foreach (var n in new[] { "Camera1", "Camera2", "Camera3" })
				sf.cameraList.Add(new SmoothFollowData { name = n });
			joy = ui.joystick = ui.joyStick = Child(u, "joy", typeof(EasyJoystick));
			viewBtn = Item(u, "PressChangeViewBtn");
			pauseBtn = Item(u, "PressPauseBtn");
			// The up/down knob has no click message and reacts to the down, up and release
			// messages instead.
			upDown = Item(u, "");
			upDown.downMessage = "PressUpAndDownBtnDown";
			upDown.upMessage = "PressUpAndDownBtnUp";
			upDown.releaseMessage = "PressUpAndDownBtnRelease";
			ui.upAndDownBtn = upDown;
			ui.upAndDownBtnPoint = Child(upDown.gameObject, "point", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			gt.timeText_min = min = Child(u, "min", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			gt.timeText_sec = sec = Child(u, "sec", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			var aa = u.GetComponent<AirAndAlt>();
			aa.airSpeed = speed = Child(u, "speed", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			aa.altitude = alt = Child(u, "alt", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
			// J09 expects one DecreaseTime object under the UI after a time penalty, and none
			// about 1.1 s later.
			gt.decreaseTimeObj = Make("minus3", typeof(DecreaseTime), typeof(EasyFontTextMesh));
			EngineHost.RegisterPrefab("minus3", gt.decreaseTimeObj);
			ui.ui_pause = Overlay(typeof(UI_Pause));
			ui.ui_pause.GetComponent<UI_Pause>().itemObj = Child(ui.ui_pause, "Items");
			EngineHost.RegisterPrefab("UI_Pause", ui.ui_pause);

			var s = Make("Study", typeof(Study));
			hints = Enumerable.Range(0, 4).Select(i => Child(s, "hint" + i)).ToArray();
			s.GetComponent<Study>().studys = hints;

			// The container is moved under the win screen only after Overlay has wired its buttons
			// to the UI_Win script. It is also kept as itemsObj, which J12 expects to stay hidden
			// until the stars finish.
			var buttons = Make("Buttons", typeof(UITween));
			buttons.GetComponent<UITween>().id = "winOverButton";
			win = Overlay(typeof(UI_Win), buttons);
			buttons.transform.parent = win.transform;
			var uw = win.GetComponent<UI_Win>();
			uw.itemsObj = buttons;
			uw.stars = new[] { Child(win, "star1"), Child(win, "star2"), Child(win, "star3") };
			// The win prefab is also held in a field so tests can instantiate it directly to end a
			// round.
			EngineHost.RegisterPrefab("UI_Win", win);
		});
		heli = ui.helicopter;
	}

	/// <summary>
	/// Gives the index of the last active object, or -1 when none is active; with hint0 and hint1
	/// active it returns 1.
	/// </summary>
	static int Shown(GameObject[] g) => Array.FindLastIndex(g, x => x.activeSelf);

	[Fact]
	public void J07_RoundStart()
	{
		City(3);
		EngineHost.Step();
		Assert.Equal("Level3(Clone)", heli.transform.parent.name);
		Assert.Equal("Plane", heli.tag);
		Assert.Same(heli.transform, sf.target);
		Assert.Equal("gameBgm", AudioController.CurrentMusic);
		var arrow = heli.arrow.GetComponentInChildren<MeshRenderer>();
		// Each press moves one camera on from Camera1, and only Camera3 shows the arrow mesh.
		foreach (var (cam, shown) in new[] { ("Camera2", false), ("Camera3", true), ("Camera1", false) })
		{
			viewBtn.Press();
			Assert.Equal(cam, sf.cameraName);
			Assert.Equal(shown, arrow.enabled);
		}
		// Pausing shows the pause screen after one step and hides the joystick.
		pauseBtn.Press();
		EngineHost.Step();
		Assert.NotNull(GameObject.FindWithTag("UI_Pause"));
		Assert.False(joy.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J08_HelicopterFlight()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		City(3);
		ui.gasButton.Down();
		// After 3.2 s of gas the rotor runs at 0.9 to 0.99 and the craft is still grounded. By 3.4
		// s it is flying at full rotor volume, with a constant force that cancels gravity.
		EngineHost.Advance(3.2f);
		Assert.InRange(heli.airscrewSpeed, 0.9f, 0.99f);
		Assert.Equal(0, heli.mRigidbody.velocity.y);
		EngineHost.Advance(0.2f);
		Assert.Equal(1, heli.airscrewAudio.volume);
		Assert.True(heli.mRigidbody.velocity.y > 0);
		Assert.Equal(Helicopter.Status.Fly, heli.status);
		Assert.Equal(-Physics.gravity, heli.GetComponent<ConstantForce>().force);
		ui.gasButton.Up();
		// Forward axis plus left arrow give forward speed and, after one second, a heading of 335
		// to 345 degrees.
		Input.SetAxis("Vertical", 1);
		Input.SetKey(KeyCode.LeftArrow, true);
		EngineHost.Advance(1);
		Assert.True(heli.mRigidbody.velocity.z > 0.1f);
		Assert.InRange(heli.transform.eulerAngles.y, 335, 345);
		// From (1000,200,-1000), two steps bring it to (245,100,-345), so each axis is limited.
		// The altitude text still reads 200M.
		heli.transform.position = new Vector3(1000, 200, -1000);
		EngineHost.Step(2);
		Assert.Equal(new Vector3(245, 100, -345), heli.transform.position);
		Assert.Equal("200M", alt.text);
		// The speed text is the velocity magnitude times 100, with a margin of 2 and an "M/H"
		// suffix.
		Assert.InRange(int.Parse(speed.text.Replace("M/H", "")), (int)(heli.mRigidbody.velocity.magnitude * 100) - 2, (int)(heli.mRigidbody.velocity.magnitude * 100) + 2);
		heli.Fang();
		EngineHost.Advance(1.05f);
		// After Fang, wfl sits at 330 and wb at 350 degrees. After Shou, wfr is back at 0;
		// DeltaAngle folds 360 into 0.
		Assert.Equal(330, heli.wfl.localEulerAngles.x, 2);
		Assert.Equal(350, heli.wb.localEulerAngles.x, 2);
		heli.Shou();
		EngineHost.Advance(1.05f);
		Assert.Equal(0, Mathf.DeltaAngle(0, heli.wfr.localEulerAngles.x), 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J09_Countdown()
	{
		City(31);
		EngineHost.Step();
		// Level 31 starts at one minute. A penalty takes three seconds, so 00:59 becomes 00:56.
		Assert.Equal("01:00", min.text + ":" + sec.text);
		EngineHost.Advance(1.01f);
		Assert.Equal("00:59", min.text + ":" + sec.text);
		gt.DecreaseTime();
		Assert.Equal("00:56", min.text + ":" + sec.text);
		Assert.NotNull(ui.GetComponentInChildren<DecreaseTime>());
		EngineHost.Advance(1.1f);
		Assert.Null(ui.GetComponentInChildren<DecreaseTime>());
		Assert.Equal(0, Loses());
		// The 56 remaining seconds run out: the round is lost once, music stops, the lose sound
		// plays and the joystick is hidden.
		EngineHost.Advance(56);
		Assert.Equal("00:00", min.text + ":" + sec.text);
		Assert.True(Game.isLose);
		Assert.Equal("lose", AudioController.LastSound);
		Assert.Null(AudioController.CurrentMusic);
		Assert.Equal(1, Loses());
		Assert.False(joy.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J10_Crash()
	{
		City(3);
		EngineHost.Step();
		// A hit on a Building destroys the craft. It gets a downward force of 10, a boom child,
		// the third smoke and the carHit sound.
		heli.SendMessage("OnCollisionEnter", Hit("Building"));
		Assert.Equal(Helicopter.Status.Destory, heli.status);
		Assert.Equal(Vector3.down * 10, heli.GetComponent<ConstantForce>().force);
		Assert.NotNull(heli.transform.Find("boom(Clone)"));
		Assert.True(heli.smoke[2].activeSelf);
		Assert.Equal("carHit", AudioController.LastSound);
		// The view button is ignored once the craft is destroyed.
		viewBtn.Press();
		Assert.Equal("Camera1", sf.cameraName);
		EngineHost.Advance(0.51f);
		Assert.InRange(heli.transform.eulerAngles.y, 85, 100);
		Assert.Equal(0, Loses());
		// The lose screen appears only after the craft has shrunk to zero scale, about 3.1 s after
		// the hit.
		EngineHost.Advance(2.6f);
		Assert.Equal(Vector3.zero, heli.transform.localScale);
		Assert.Equal(1, Loses());
		Assert.Equal("lose", AudioController.LastSound);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J11_Pause()
	{
		City(31);
		// One second into level 31 the clock reads 00:59. While paused, two more seconds leave it
		// there because timeScale is 0.
		EngineHost.Advance(1.05f);
		pauseBtn.Press();
		EngineHost.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.False(EasyTouch.Enabled);
		Assert.False(joy.activeSelf);
		Assert.False(Game.SliderTouchIsActive);
		EngineHost.Advance(2);
		Assert.Equal("00:59", min.text + ":" + sec.text);
		Btn("UI_Pause", "PressContinueBtn").Press();
		EngineHost.Step();
		Assert.Equal(1, Time.timeScale);
		Assert.True(EasyTouch.Enabled);
		Assert.True(joy.activeSelf);
		Assert.Equal(Color.white, EasyJoystick.instance.areaColor);
		Assert.Null(GameObject.FindWithTag("UI_Pause"));
		pauseBtn.Press();
		EngineHost.Step();
		// Hiding the pause screen by message instead of Continue also restores touch, joystick and
		// slider within 30 steps.
		GameObject.FindWithTag("UI_Pause").SendMessage("Hide");
		EngineHost.Step(30);
		Assert.Null(GameObject.FindWithTag("UI_Pause"));
		Assert.True(EasyTouch.Enabled && joy.activeSelf && Game.SliderTouchIsActive);
		Assert.Equal(Color.white, EasyJoystick.instance.touchColor);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J12_Win()
	{
		PlayerPrefs.SetInt("level", 5);
		City(5);
		EngineHost.Step();
		// Level 5 is won after 10 s. Three stars are saved and level 6 is unlocked because the
		// saved level was 5.
		EngineHost.Advance(10.01f);
		Game.isWin = true;
		Game.IsComputeTime = false;
		UnityEngine.Object.Instantiate(win);
		EngineHost.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, PlayerPrefs.GetInt("levelGainStar5"));
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		var w = GameObject.FindWithTag("UI_Win").GetComponent<UI_Win>();
		// Stars pop in turn: at 0.31 s the first is full and the third is still zero. By 1 s all
		// three are shown, the buttons appear and showStar has played three times.
		EngineHost.Advance(0.31f);
		Assert.Equal(Vector3.one, w.stars[0].transform.localScale);
		Assert.Equal(Vector3.zero, w.stars[2].transform.localScale);
		Assert.False(w.itemsObj.activeSelf);
		EngineHost.Advance(0.7f);
		Assert.Equal(Vector3.one, w.stars[2].transform.localScale);
		Assert.True(w.itemsObj.activeSelf);
		Assert.Equal(3, AudioController.PlayedSounds.Count(s => s == "showStar"));
		Btn("UI_Win", "PressNextLevelBtn").Press();
		EngineHost.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("City", Game.loadingSceneName);
		Assert.Equal(6, Game.curLevel);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J13_Lose()
	{
		City(3);
		EngineHost.Step();
		// After the crash's 3.1 s the lose screen has frozen time, disabled touch and greyed the
		// joystick.
		heli.SendMessage("OnCollisionEnter", Hit("Building"));
		EngineHost.Advance(3.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.False(EasyTouch.Enabled);
		Assert.Equal(Color.gray, EasyJoystick.instance.touchColor);
		var restart = Btn("UI_Lose", "PressReStartBtn");
		restart.Press();
		// The restart button disables itself on press, so a second press cannot start another
		// load.
		Assert.False(restart.enabled);
		EngineHost.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("City", Game.loadingSceneName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J14_Study()
	{
		City(1);
		EngineHost.Step();
		Assert.Equal(0, Shown(hints));
		EngineHost.Advance(2.01f);
		// While the first hint is up, the clock stays at 03:20 after two seconds.
		Assert.Equal("03:20", min.text + ":" + sec.text);
		// The touch is placed on the knob; the knob point later reads y 0.8 from this touch.
		Input.SetTouches(new Touch { position = new Vector2(640, 432) });
		upDown.Down();
		Assert.Equal(1, Shown(hints));
		Assert.False(Game.isStudy);
		// The second hint holds through 4.9 s of pressing and gives way to the third by 5.1 s.
		EngineHost.Advance(4.9f);
		Assert.Equal(1, Shown(hints));
		Assert.Equal(0.8f, ui.upAndDownBtnPoint.transform.localPosition.y, 3);
		EngineHost.Advance(0.2f);
		Assert.Equal(2, Shown(hints));
		upDown.Up();
		Assert.Equal(Vector3.zero, ui.upAndDownBtnPoint.transform.localPosition);
		// Each further press moves one hint on. After the last one, every hint is hidden and the
		// clock has counted on to 03:15.
		upDown.Down();
		Assert.Equal(3, Shown(hints));
		upDown.Up();
		upDown.Down();
		Assert.Equal(-1, Shown(hints));
		Assert.Equal("03:15", min.text + ":" + sec.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(160, 0, 3, 3, 3, 3, 4)]
	[InlineData(159, 3, 3, 3, 2, 3, 4)]
	[InlineData(100, 1, 2, 3, 2, 2, 3)]
	[InlineData(99, 0, 2, 3, 1, 1, 3)]
	public void Win_StarsBestAndUnlock(int left, int saved, int level, int reached, int stars, int best, int unlocked)
	{
		PlayerPrefs.SetInt("levelGainStar" + level, saved);
		PlayerPrefs.SetInt("level", reached);
		City(level);
		EngineHost.Step();
		Game.residueGameTime = left;
		UnityEngine.Object.Instantiate(win);
		EngineHost.Advance(1);
		Assert.Equal(stars, GameObject.FindWithTag("UI_Win").GetComponent<UI_Win>().stars.Count(s => s.transform.localScale == Vector3.one));
		Assert.Equal(best, PlayerPrefs.GetInt("levelGainStar" + level));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("level"));
	}

	[Theory]
	[InlineData("HitOther02", false)]
	[InlineData("HitOther02", true)]
	[InlineData("JingtaiBody", false)]
	[InlineData("JingtaiBody", true)]
	[InlineData("DongtaiBody", false)]
	[InlineData("GameTime", false)]
	[InlineData("GameTime", true)]
	[InlineData("Car", false)]
	public void Loss_OnceAndNeverAfterWin(string by, bool won)
	{
		City(3);
		GameObject car = null;
		EngineHost.BuildScene(() =>
		{
			car = Make("Car", typeof(Rigidbody), typeof(AudioSource), typeof(Car));
			var c = car.GetComponent<Car>();
			c.motoSound = car.GetComponent<AudioSource>();
			c.wfl = c.wfr = c.wbl = c.wbr = Child(car, "wheel", typeof(WheelCollider)).GetComponent<WheelCollider>();
		});
		EngineHost.Step();
		Game.isWin = won;
		// Each source is fired twice. GameTime sets the clock field to 1 and redraws it. The
		// default case makes an object of the named game type and sends it a collision with a
		// Car-tagged object.
		Action hit = by switch
		{
			"HitOther02" => () => { heli.SendMessage("OnCollisionEnter", Hit("Building")); EngineHost.Advance(3.1f); },
			"GameTime" => () => { Set(gt, "gameTime", 1); Call(gt, "UpdateTimeText"); },
			"Car" => () => car.SendMessage("ShowLose"),
			_ => () => Make("Obstacle", typeof(Car).Assembly.GetType(by)).SendMessage("OnCollisionEnter", Hit("Car"))
		};
		hit();
		hit();
		// Without a prior win, two triggers still give one lose screen and one lose sound; after a
		// win they give none.
		Assert.Equal(won ? 0 : 1, Loses());
		Assert.Equal(won ? 0 : 1, AudioController.PlayedSounds.Count(s => s == "lose"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void Countdown_HoldsWhileOffOrStudy(bool compute, bool study)
	{
		City(3);
		EngineHost.Step();
		Game.IsComputeTime = compute;
		Game.isStudy = study;
		EngineHost.Advance(3);
		Assert.Equal("03:20", min.text + ":" + sec.text);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(true, true)]
	public void Descent_OnlyWhileFlying(bool flying, bool knob)
	{
		City(3);
		ui.gasButton.Down();
		// 3.5 s of gas gets the craft airborne and 0.02 s does not. Descent then gives UpSpeed -10
		// and a falling velocity only in the air; on the ground UpSpeed is 10.
		EngineHost.Advance(flying ? 3.5f : 0.02f);
		ui.gasButton.Up();
		Input.SetTouches(new Touch { position = new Vector2(640, 288) });
		if (knob) upDown.Down(); else ui.breakeButton.Down();
		EngineHost.Advance(0.5f);
		Assert.Equal(flying ? -10 : 10, heli.UpSpeed);
		Assert.Equal(flying, heli.mRigidbody.velocity.y < 0);
	}

	[Theory]
	[InlineData("Camera2", "Camera3")]
	[InlineData("Camera3", "Camera1")]
	public void View_CycleGoesOnFromTheStartingCamera(string start, string next)
	{
		City(3, start);
		EngineHost.Step();
		viewBtn.Press();
		Assert.Equal(next, sf.cameraName);
	}

	[Theory]
	[InlineData("UI_Pause", "PressReStartBtn", "City")]
	[InlineData("UI_Pause", "PressSelectLevelBtn", "LevelSelect")]
	[InlineData("UI_Pause", "PressMainmenuBtn", "Conver")]
	[InlineData("UI_Win", "PressReStartBtn", "City")]
	[InlineData("UI_Win", "PressSelectLevelBtn", "LevelSelect")]
	[InlineData("UI_Win", "PressMainmenuBtn", "Conver")]
	[InlineData("UI_Lose", "PressSelectLevelBtn", "LevelSelect")]
	[InlineData("UI_Lose", "PressMainmenuBtn", "Conver")]
	public void Overlay_ButtonsGoThroughLoading(string overlay, string button, string scene)
	{
		// Every overlay button tested goes through the Loading scene, names the target scene and
		// leaves curLevel at 3.
		City(3);
		EngineHost.Step();
		UnityEngine.Object.Instantiate(Resources.Load(overlay));
		EngineHost.Advance(1);
		Btn(overlay, button).Press();
		EngineHost.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(scene, Game.loadingSceneName);
		Assert.Equal(3, Game.curLevel);
		Assert.Empty(EngineHost.Exceptions);
	}
}
