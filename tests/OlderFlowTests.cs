using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Flows of the older front end: start screen, settings, level choice, driving, pause, win and
/// loading.
/// </summary>
public class OlderFlowTests : GameTest
{
	AudioSource cam; StartSurfaceControl ss; SettingControl se; ChooseLevelControl cl; GameMain gm; StopMenu sm; GameOverMenu om; StopStage st; GameWinMenu win;

	static T C<T>(string name, Component parent = null) where T : Component
	{
		var g = Make(name, typeof(T));
		if (parent) g.transform.parent = parent.transform;
		return g.GetComponent<T>();
	}
	/// <summary>
	/// Clicks go to the parent's object; without a parent the item has no message target.
	/// </summary>
	static tk2dUIItem Item(string name, Component parent = null, string click = "")
	{
		var i = C<tk2dUIItem>(name, parent);
		i.messageTarget = parent ? parent.gameObject : null;
		i.clickMessage = click;
		return i;
	}
	static tk2dSprite Spr(string name, Component parent = null)
	{
		var s = C<tk2dSprite>(name, parent);
		// The order fixes spriteId: 0 DarkDot, 1 LightDot, 2 DarkStar, 3 LightStar. The tests read
		// 1 as a lit dot and 3 as a lit star.
		s.spriteNames = new[] { "DarkDot", "LightDot", "DarkStar", "LightStar" };
		return s;
	}
	static tk2dUIToggleButton Tog(string name, bool on)
	{
		var t = C<tk2dUIToggleButton>(name);
		t.gameObject.AddComponent<tk2dUIItem>();
		t.isOn = on;
		return t;
	}
	static void Click(tk2dUIToggleButton t) => t.GetComponent<tk2dUIItem>().Press();
	/// <summary>
	/// Registered under the object's own name; the tests later find the copies as Loading(Clone).
	/// </summary>
	static GameObject Asset(GameObject g) { EngineHost.RegisterPrefab(g.name, g); return g; }
	/// <summary>
	/// Page i sits at x = 3.5 * i, so showing page p moves the parent to x = -3.5 * p.
	/// </summary>
	static GameObject[] Pages(GameObject parent, int n) => Enumerable.Range(0, n).Select(i =>
	{
		var p = Make("Page" + i);
		p.transform.parent = parent.transform;
		p.transform.localPosition = new Vector3(3.5f * i, 0, 0);
		return p;
	}).ToArray();
	static tk2dSprite[] Dots(int n) => Enumerable.Range(0, n).Select(i => Spr("Dot" + i)).ToArray();
	static void Go(tk2dUIItem i, string scene) { i.Press(); EngineHost.Step(); Assert.Equal(scene, Application.loadedLevelName); }
	static float X(Component c) => c.transform.localScale.x;

	AudioSource Cam()
	{
		var c = Make("Main Camera", typeof(Camera), typeof(AudioSource));
		c.tag = "MainCamera";
		c.GetComponent<Camera>().orthographic = true;
		c.transform.position = new Vector3(0, 0, -10);
		// This AudioSource carries the menu music the tests check through cam.mute and cam.volume.
		return cam = c.GetComponent<AudioSource>();
	}

	/// <summary>A player's drag from the screen centre by dx pixels, held for the given frames.</summary>
	static void Swipe(float dx, int frames)
	{
		// Few frames make a quick flick and many make a slow drag. The closing 0.3 s lets the page
		// snap settle.
		Input.SetMousePosition(new Vector3(640, 360, 0));
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Input.SetMousePosition(new Vector3(640 + dx, 360, 0));
		EngineHost.Step(frames);
		Input.SetMouseButton(0, false);
		EngineHost.Step();
		EngineHost.Advance(0.3f);
	}

	static LoadingWidgetControl Widget()
	{
		var w = C<LoadingWidgetControl>("Loading");
		w.car = Spr("CarIcon", w);
		// The car icon starts at x = -1 and crosses to about +1 as loading progresses.
		w.car.transform.localPosition = new Vector3(-1, 0, 0);
		w.LoadingStripe = Spr("Stripe", w);
		w.animation1 = C<tk2dSpriteAnimator>("Dot", w);
		return w;
	}

	void StartScene()
	{
		Cam().Play();
		ss = C<StartSurfaceControl>("UI");
		ss.b_StartGame = Item("Start");
		ss.b_StartGame.gameObject.AddComponent<AudioSource>();
		ss.b_MoreGame = Item("More");
		ss.b_Setting = Item("Setting");
		ss.b_Help = Item("Help");
		ss.b_Help.transform.position = Vector3.one;
		ss.b_Quit = Item("Quit");
	}

	void SettingScene()
	{
		Cam();
		se = C<SettingControl>("Setting");
		se.soundOn = Item("SoundOn"); se.soundOff = Item("SoundOff");
		se.BgmOn = Item("BgmOn"); se.BgmOff = Item("BgmOff");
		se.b_Goback = Item("Back");
	}

	Action Choose(Action more = null) => () =>
	{
		Cam();
		cl = C<ChooseLevelControl>("Choose");
		cl.pagesParent = Make("Pages");
		cl.pages = Pages(cl.pagesParent, 3);
		cl.dots = Dots(3);
		cl.b_Goback = Item("Back");
		cl.b_MoreGame = Item("More");
		cl.loadingPlayerPrefs = Asset(Widget().gameObject);
		// Runs after the base objects, so extra buttons join the same scene.
		more?.Invoke();
	};

	/// <summary>Registers LoadLevelScene, holding changeScene and its progress text; gives the last one built.</summary>
	static Func<changeScene> LoadLevelScene()
	{
		changeScene c = null;
		EngineHost.Scenes["LoadLevelScene"] = () => { c = C<changeScene>("Load"); c.text = C<tk2dTextMesh>("Progress"); };
		return () => c;
	}

	static LevelButtonControl Lvl(int n)
	{
		var b = C<LevelButtonControl>("Button_" + n);
		b.button = b.gameObject.AddComponent<tk2dUIItem>();
		b.lockLevel = Spr("Lock", b);
		// The MeshRenderer gives the lock a Renderer, whose enabled flag the tests read as locked.
		b.lockLevel.gameObject.AddComponent<MeshRenderer>();
		b.star1 = Spr("Star1", b); b.star2 = Spr("Star2", b); b.star3 = Spr("Star3", b);
		return b;
	}

	GameWinMenu WinMenu()
	{
		win = C<GameWinMenu>("WinMenu");
		win.s1 = C<Transform>("S1", win).gameObject; win.s2 = C<Transform>("S2", win).gameObject; win.s3 = C<Transform>("S3", win).gameObject;
		win.nextButton = Item("Next", win); win.backButton = Item("Back", win);
		win.resetButton = Item("Reset", win); win.chooseButton = Item("Choose", win);
		win.starSound = win.gameObject.AddComponent<AudioSource>();
		win.winSound = C<AudioSource>("WinSound", win);
		return win;
	}

	/// <summary>A driving level as its scene held it: car, controls, pause and game-over menus, the parking stage.</summary>
	Action Level(float time = 100) => () =>
	{
		var car = C<Car>("Car");
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<physicStop>();
		car.motoSound = car.gameObject.AddComponent<AudioSource>();
		car.wfl = C<WheelCollider>("FL", car); car.wfr = C<WheelCollider>("FR", car);
		car.wbl = C<WheelCollider>("BL", car); car.wbr = C<WheelCollider>("BR", car);
		car.leftLight = C<Light>("LeftLight", car); car.rightLight = C<Light>("RightLight", car);
		C<BoxCollider>("Box", car).tag = "CarBox";
		car.transform.eulerAngles = new Vector3(0, 350, 0);
		gm = C<GameMain>("Main");
		gm.time = time;
		gm.Timetext = C<tk2dTextMesh>("Time");
		gm.gasButton = C<tk2dButton>("Gas"); gm.gasButton.gameObject.AddComponent<tk2dSprite>();
		gm.breakeButton = C<tk2dButton>("Brake"); gm.breakeButton.gameObject.AddComponent<tk2dSprite>();
		gm.TierodButton = Tog("Direction", true);
		gm.TierodButton.onStateGO = Spr("On").gameObject; gm.TierodButton.offStateGO = Spr("Off").gameObject;
		gm.changeViewButton = Tog("View", true);
		gm.stopButton = Tog("Stop", true);
		gm.fistCamera = C<Camera>("FirstCamera");
		gm.godCamera = C<CameraFollow>("GodCamera");
		gm.godCamera.godPoint = Make("GodPoint");
		gm.bgmSound = gm.gameObject.AddComponent<AudioSource>();
		gm.pan = C<PanCtrl>("Wheel");
		// Caps the wheel angle the pan reports at 90.
		gm.pan.maxSteer = 90;
		gm.pan.gameObject.AddComponent<tk2dSprite>();
		gm.pan.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		gm.pan.UIcamera = C<Camera>("UICamera");
		gm.pan.UIcamera.orthographic = true;
		gm.pan.UIcamera.transform.position = new Vector3(0, 0, -10);
		gm.loadingPlayerPrefs = Asset(Widget().gameObject);
		gm.stopMenu = sm = C<StopMenu>("StopMenu");
		sm.stopButton = gm.stopButton;
		sm.continueButton = Item("Continue", sm); sm.chooseButton = Item("Choose", sm);
		sm.retryButton = Item("Retry", sm); sm.backButton = Item("Back", sm);
		om = C<GameOverMenu>("GameOverMenu");
		om.chooseButton = Item("Choose", om); om.retryButton = Item("Retry", om); om.backButton = Item("Back", om);
		om.gameOverSound = om.gameObject.AddComponent<AudioSource>();
		Make("UIManager", typeof(tk2dUIManager)).tag = "tk2dUIManager";
		st = C<StopStage>("Stage");
		st.cube1 = C<StopCube>("Cube1", st); st.cube2 = C<StopCube>("Cube2", st);
		st.cube1.gameObject.AddComponent<MeshRenderer>(); st.cube2.gameObject.AddComponent<MeshRenderer>();
		// The win menu is loaded by the path Prefab/WinMenu.
		EngineHost.RegisterPrefab("Prefab/WinMenu", WinMenu().gameObject);
	};

	[Fact]
	public void J33_StartSurface()
	{
		PlayerPrefs.SetFloat("BgmValue", 1);
		Application.systemLanguage = SystemLanguage.Chinese;
		EngineHost.Scenes["StartSurface"] = StartScene;
		StartSurfaceButtonControl box = null;
		EngineHost.BuildScene(() =>
		{
			StartScene();
			box = C<StartSurfaceButtonControl>("Box");
			box.t_Pic = Spr("Pic", box); box.t_txt = Spr("Text", box);
			box.animator = C<tk2dSpriteAnimator>("Animator", box);
		});
		EngineHost.Step();
		Assert.Equal(0, X(box.t_Pic) + X(box.t_txt));
		Assert.Equal(1f, Call(box, "OpenBox", 1f));
		Assert.Equal("Open", box.animator.clipName);
		Assert.True(cam.mute);
		Assert.True(GameData.isOnSound);
		Assert.False(GameData.isPC || GameData.isEnglisgVersion);
		Assert.Equal(new Vector3(-3, 4, 1), ss.b_Help.transform.position);
		EngineHost.Advance(1);
		Assert.Equal(Vector3.one, ss.b_Help.transform.position);
		Assert.Equal(1, X(box.t_txt));
		Assert.InRange(X(box.t_Pic), 0.5f, 0.99f);
		Go(ss.b_Setting, "Setting");
		Application.LoadLevel("StartSurface");
		EngineHost.Step(2);
		Go(ss.b_Help, "Help");
		Application.LoadLevel("StartSurface");
		EngineHost.Step(2);
		ss.b_MoreGame.Press();
		ss.b_Quit.Press();
		Assert.True(Application.quitRequested);
		ss.b_StartGame.Press();
		Assert.False(cam.isPlaying);
		Assert.True(ss.b_StartGame.GetComponent<AudioSource>().isPlaying);
		EngineHost.Advance(1.4f);
		Assert.Equal("StartSurface", Application.loadedLevelName);
		EngineHost.Advance(0.2f);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(-1f, true)]
	[InlineData(1.6f, true)]
	[InlineData(1.001f, false)]
	[InlineData(0.6f, false)]
	public void SavedAbove1_001IsOn_StartWaitsOnlyWithSound(float saved, bool on)
	{
		if (saved >= 0) { PlayerPrefs.SetFloat("SoundValue", saved); PlayerPrefs.SetFloat("BgmValue", saved); }
		EngineHost.BuildScene(StartScene);
		EngineHost.Step();
		Assert.Equal(on, GameData.isOnSound);
		Assert.Equal(!on, cam.mute);
		ss.b_StartGame.Press();
		EngineHost.Step();
		Assert.Equal(on ? "" : "ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void J34_Setting()
	{
		tk2dUIItem down = null, bgmDown = null;
		EngineHost.BuildScene(() =>
		{
			SettingScene();
			down = Item("Down", se, "DecreaseSound");
			bgmDown = Item("BgmDown", se, "DecreaseBGM");
		});
		EngineHost.Step();
		Assert.Equal(0, X(se.soundOff));
		se.soundOn.Press();
		Assert.False(GameData.isOnSound);
		Assert.False(tk2dUIAudioManager.Instance.soundOn);
		Assert.Equal(0, X(se.soundOn));
		Assert.Equal(1, X(se.soundOff));
		Assert.Equal(1f, PlayerPrefs.GetFloat("SoundValue"));
		down.Press();
		Assert.True(GameData.isOnSound);
		Assert.Equal(1.8f, PlayerPrefs.GetFloat("SoundValue"), 4);
		se.BgmOn.Press();
		Assert.True(cam.mute);
		Assert.Equal(1f, PlayerPrefs.GetFloat("BgmValue"));
		bgmDown.Press();
		Assert.False(cam.mute);
		Assert.Equal(0.8f, cam.volume, 4);
		Assert.Equal(1.8f, PlayerPrefs.GetFloat("BgmValue"), 4);
		Go(se.b_Goback, "StartSurface");
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData("Sound", 5, 0, 0.2f)]
	[InlineData("Sound", 5, 6, 1f)]
	[InlineData("Sound", 0, 1, 1f)]
	[InlineData("BGM", 5, 0, 0.2f)]
	public void VolumeStepsStopAtBounds(string what, int downs, int ups, float value)
	{
		EngineHost.BuildScene(SettingScene);
		EngineHost.Step();
		for (int i = 0; i < downs; i++) Call(se, "Decrease" + what);
		for (int i = 0; i < ups; i++) Call(se, "Increase" + what);
		Assert.Equal(value, what == "BGM" ? GameData.bgmValue : GameData.soundValue, 4);
		Assert.Equal(value + 1, PlayerPrefs.GetFloat(what == "BGM" ? "BgmValue" : "SoundValue", 2), 4);
	}

	[Fact]
	public void J35_SwipePages()
	{
		EngineHost.BuildScene(Choose());
		EngineHost.Step(2);
		Swipe(-100, 3);
		Assert.Equal(-3.5f, cl.pagesParent.transform.position.x, 3);
		Assert.Equal(new[] { 0, 1, 0 }, cl.dots.Select(d => d.spriteId));
		cl.b_MoreGame.Press();
		Go(cl.b_Goback, "StartSurface");
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(-100, 3, 1)]
	[InlineData(100, 3, 0)]
	[InlineData(-20, 3, 0)]
	[InlineData(-100, 20, 0)]
	[InlineData(-200, 20, 1)]
	public void QuickSwipeFlipsOnePage_SlowDragSnaps_Clamped(float dx, int frames, int page)
	{
		HelpControl h = null;
		EngineHost.BuildScene(() =>
		{
			Cam();
			h = C<HelpControl>("Help");
			h.pagesParent = Make("Pages");
			h.helpPages = Pages(h.pagesParent, 2);
			h.dots = Dots(2);
			h.b_Goback = Item("Back");
		});
		EngineHost.Step();
		Swipe(dx, frames);
		Swipe(dx, frames);
		Assert.Equal(-3.5f * page, h.pagesParent.transform.position.x, 3);
		Assert.Equal(1, h.dots[page].spriteId);
		Assert.Equal(0, h.dots[1 - page].spriteId);
	}

	[Fact]
	public void J36_LevelButtons()
	{
		PlayerPrefs.SetInt("Level1", 2);
		LevelButtonControl[] b = null;
		EngineHost.BuildScene(Choose(() => b = new[] { Lvl(1), Lvl(2), Lvl(3) }));
		EngineHost.Step();
		Assert.Equal(new[] { 3, 3, 2 }, new[] { b[0].star1, b[0].star2, b[0].star3 }.Select(s => s.spriteId));
		Assert.False(b[1].lockLevel.GetComponent<Renderer>().enabled);
		Assert.True(b[2].lockLevel.GetComponent<Renderer>().enabled);
		b[2].button.Press();
		Assert.Equal(1, GameData.currentLevel);
		b[1].button.Press();
		Assert.Equal(2, GameData.currentLevel);
		Assert.True(GameObject.Find("Loading(Clone)"));
		EngineHost.Advance(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Advance(0.2f);
		Assert.Equal("LoadLevelScene", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(false, 1, -1, false, 0)]
	[InlineData(false, 0, -1, true, 0)]
	[InlineData(false, -1, 0, false, 0)]
	[InlineData(false, -1, 1, false, 1)]
	[InlineData(false, -1, 2, false, 2)]
	[InlineData(false, -1, 3, false, 3)]
	[InlineData(true, -1, 3, false, 0)]
	public void GradesGiveStarsAndLocks_DebugOpensAll(bool debug, int previous, int grade, bool locked, int stars)
	{
		GameData.isDebugVersioin = debug;
		PlayerPrefs.SetInt("Level1", previous);
		PlayerPrefs.SetInt("Level2", grade);
		LevelButtonControl b = null;
		EngineHost.BuildScene(Choose(() => b = Lvl(2)));
		EngineHost.Step();
		Assert.Equal(locked, b.lockLevel.GetComponent<Renderer>().enabled);
		Assert.Equal(stars, new[] { b.star1, b.star2, b.star3 }.Count(s => s.spriteId == 3));
		b.button.Press();
		Assert.Equal(locked ? 1 : 2, GameData.currentLevel);
	}

	[Fact]
	public void J37_DrivingLevel()
	{
		EngineHost.BuildScene(Level());
		EngineHost.Step();
		var car = gm.carTarget;
		Assert.True(gm.bgmSound.isPlaying);
		Assert.Equal("Time:99s", gm.Timetext.text);
		gm.gasButton.Down();
		EngineHost.Step(10);
		Assert.Equal(10f, car.wfl.motorTorque);
		Assert.Equal(0f, car.wbr.brakeTorque);
		Assert.True(car.motoSound.isPlaying);
		Assert.Equal(0.6f, car.motoSound.pitch, 3);
		Input.SetAxis("Horizontal", -0.5f);
		EngineHost.Step();
		Assert.Equal(-15f, car.wfr.steerAngle);
		Assert.True(car.leftLight.enabled);
		Assert.False(car.rightLight.enabled);
		gm.gasButton.Up();
		gm.breakeButton.Down();
		EngineHost.Step();
		Assert.Equal(100f, car.wbl.brakeTorque);
		Assert.True(car.leftLight.enabled && car.rightLight.enabled);
		gm.breakeButton.Up();
		EngineHost.Step(20);
		Assert.Equal(5f, car.wbl.brakeTorque);
		Assert.False(car.leftLight.enabled || car.motoSound.isPlaying);
		Click(gm.TierodButton);
		gm.gasButton.Down();
		Assert.Equal(-10f, car.wfr.motorTorque);
		Click(gm.changeViewButton);
		Assert.True(gm.fistCamera.enabled && gm.fistCamera.gameObject.activeSelf);
		Assert.False(gm.godCamera.enabled || gm.godCamera.gameObject.activeSelf);
		Click(gm.stopButton);
		var left = GameData.gameTime;
		EngineHost.Advance(1);
		Assert.Equal(left, GameData.gameTime);
		Assert.True(sm.gameObject.activeSelf && car.GetComponent<Rigidbody>().isKinematic);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(true, true, false, 10, 0)]
	[InlineData(false, true, false, -10, 0)]
	[InlineData(true, true, true, 10, 0)]
	[InlineData(true, false, true, 0, 100)]
	public void DirectionToggleReverses_BrakesOnlyWithoutThrottle(bool forward, bool gas, bool brake, float torque, float brakes)
	{
		EngineHost.BuildScene(Level());
		EngineHost.Step();
		gm.TierodButton.IsOn = forward;
		if (gas) gm.gasButton.Down();
		if (brake) gm.breakeButton.Down();
		EngineHost.Step();
		Assert.Equal(torque, gm.carTarget.wfr.motorTorque);
		Assert.Equal(brakes, gm.carTarget.wbl.brakeTorque);
	}

	[Fact]
	public void WheelSteersOffPcAndSpringsBack()
	{
		GameData.isPC = false;
		EngineHost.BuildScene(Level());
		EngineHost.Step();
		Input.SetTouches(new Touch { position = new Vector2(740, 360), phase = TouchPhase.Began });
		EngineHost.Step();
		Input.SetTouches(new Touch { position = new Vector2(740, 460), phase = TouchPhase.Moved });
		EngineHost.Step(2);
		Assert.Equal(45f, gm.pan.angle, 2);
		Assert.Equal(-15f, gm.carTarget.wfl.steerAngle, 2);
		Input.SetTouches(new Touch { position = new Vector2(740, 460), phase = TouchPhase.Ended });
		EngineHost.Step();
		Input.SetTouches();
		EngineHost.Advance(1);
		Assert.Equal(0f, gm.carTarget.wfl.steerAngle);
		Input.SetTouches(new Touch { position = new Vector2(740, 460), phase = TouchPhase.Began });
		EngineHost.Step();
		Input.SetTouches(new Touch { position = new Vector2(540, 460), phase = TouchPhase.Moved });
		EngineHost.Step();
		Assert.Equal(90f, gm.pan.angle, 2);
		Input.SetTouches(new Touch { position = new Vector2(540, 460), phase = TouchPhase.Canceled });
		EngineHost.Step();
		Input.SetTouches();
		EngineHost.Advance(2);
		Assert.Equal(0f, gm.pan.angle);
	}

	[Fact]
	public void J38_PauseAndGameOver()
	{
		EngineHost.Scenes["Level1"] = Level(1.5f);
		Application.LoadLevel("Level1");
		EngineHost.Step(2);
		var rb = gm.carTarget.GetComponent<Rigidbody>();
		rb.velocity = Vector3.one;
		Click(gm.stopButton);
		EngineHost.Step();
		Assert.True(sm.gameObject.activeSelf && rb.isKinematic && GameData.isStop);
		Assert.InRange(X(sm), 0.01f, 0.9f);
		EngineHost.Advance(0.3f);
		Assert.Equal(1f, X(sm), 3);
		sm.continueButton.Press();
		EngineHost.Step();
		Assert.True(gm.stopButton.IsOn);
		Assert.False(sm.gameObject.activeSelf || rb.isKinematic);
		Assert.Equal(Vector3.one, rb.velocity);
		EngineHost.Advance(2.2f);
		Assert.True(GameData.isGameOver);
		Assert.False(gm.bgmSound.isPlaying);
		Assert.Equal(1f, X(om), 3);
		Assert.True(om.gameOverSound.isPlaying);
		om.gameOverSound.Stop();
		EngineHost.Advance(1);
		Assert.False(om.gameOverSound.isPlaying);
		Assert.Equal(1f, X(om), 3);
		var old = gm;
		Go(om.retryButton, "Level1");
		EngineHost.Step();
		Assert.NotSame(old, gm);
		Assert.False(GameData.isGameOver || GameData.isStop);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J39_ParkingWin()
	{
		EngineHost.BuildScene(Level());
		gm.winGold = 120;
		EngineHost.Step();
		var box = gm.carTarget.GetComponentInChildren<BoxCollider>();
		st.cube1.SendMessage("OnTriggerEnter", box);
		st.cube2.SendMessage("OnTriggerEnter", box);
		for (int i = 0; i < 100 && !GameData.isWin; i++)
		{
			st.cube1.SendMessage("OnTriggerStay", box);
			st.cube2.SendMessage("OnTriggerStay", box);
			EngineHost.Step();
		}
		Assert.InRange(st.cube1.time, 1f, 1.05f);
		var menu = GameObject.Find("WinMenu(Clone)").GetComponent<GameWinMenu>();
		Assert.Same(GameObject.FindGameObjectWithTag("tk2dUIManager").transform, menu.transform.parent);
		EngineHost.Advance(1.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(1f, menu.s1.transform.localScale.x, 3);
		Assert.Equal(0f, menu.s2.transform.localScale.x);
		Assert.True(menu.starSound.isPlaying);
		EngineHost.Advance(2.7f);
		Assert.Equal(1f, menu.s2.transform.localScale.x, 3);
		Assert.Equal(0f, menu.s3.transform.localScale.x);
		Assert.Equal(1.2f, menu.starSound.pitch);
		Assert.Equal(1f, X(menu.nextButton), 3);
		Assert.True(menu.winSound.isPlaying);
		Assert.False(gm.bgmSound.isPlaying);
		LoadLevelScene();
		menu.nextButton.Press();
		Assert.Equal(2, GameData.currentLevel);
		Assert.True(GameObject.Find("Loading(Clone)"));
		EngineHost.Advance(1.3f);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(30f, -1, false, 3, 3)]
	[InlineData(29.9f, -1, false, 2, 2)]
	[InlineData(10f, -1, false, 1, 1)]
	[InlineData(9.9f, -1, false, 0, 0)]
	[InlineData(25f, 3, false, 2, 3)]
	[InlineData(25f, -1, true, 2, 2)]
	public void StarsFromLevelThresholds_GradeSavedOnlyWhenBetter(float left, int saved, bool debug, int stars, int kept)
	{
		GameData.winGold = 30; GameData.winGilver = 20; GameData.winCopper = 10;
		GameData.gameTime = left;
		GameData.isDebugVersioin = debug;
		var key = (debug ? "DebugLevel" : "Level") + "1";
		PlayerPrefs.SetInt(key, saved);
		EngineHost.BuildScene(() => WinMenu());
		EngineHost.Advance(4);
		Assert.Equal(stars, new[] { win.s1, win.s2, win.s3 }.Count(s => s.transform.localScale.x > 0.99f));
		Assert.Equal(kept, PlayerPrefs.GetInt(key));
		Assert.Equal(debug ? -1 : kept, PlayerPrefs.GetInt("Level1", -1));
		Assert.Equal(1f, X(win.chooseButton), 3);
	}

	[Fact]
	public void J40_LoadingWidgets()
	{
		LoadingWidgetControl w = null;
		DisplayWidgetsControl d = null;
		EngineHost.BuildScene(() =>
		{
			w = Widget();
			d = C<DisplayWidgetsControl>("Display");
			d.buttons = new[] { Item("Close", d) };
		});
		EngineHost.Step();
		Assert.True(w.animation1.isPlaying);
		EngineHost.Step(24);
		Assert.Equal(0f, w.car.transform.localPosition.x, 3);
		Assert.Equal(0.05f + 0.8225f * 0.5f, X(w.LoadingStripe), 3);
		EngineHost.Advance(2);
		Assert.InRange(w.car.transform.localPosition.x, 0.93f, 0.97f);
		Assert.Equal(0.05f + 0.8225f * 0.98f, X(w.LoadingStripe), 3);
		d.buttons[0].Press();
		EngineHost.Step();
		Assert.False(d);
		EngineHost.BuildScene(() => { d = C<DisplayWidgetsControl>("Display"); d.buttons = new[] { Item("Close", d) }; });
		EngineHost.Step();
		Assert.False(d);
		var c = LoadLevelScene();
		PlayerPrefs.SetInt("Level1", 1);
		LevelButtonControl b = null;
		EngineHost.BuildScene(Choose(() => b = Lvl(2)));
		EngineHost.Step();
		b.button.Press();
		EngineHost.Advance(2.1f);
		Assert.Equal("0", c().text.text);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}
}
