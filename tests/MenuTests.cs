using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu flows of the newer front end. The constructor maps each scene name to a builder, so
/// Application.LoadLevel can rebuild that scene.
/// </summary>
public class MenuTests : GameTest
{
	GameObject set, dot, spin;
	GameObject[] dots, cars;
	SelectCars pages;
	/// <summary>
	/// Chooses the button type LevelSelect builds. Level gets UI_LevelSelect; any other type gets
	/// UI_LevelSelect_new01.
	/// </summary>
	Type levelType = typeof(Level);

	public MenuTests()
	{
		EngineHost.Scenes["Conver"] = Conver;
		EngineHost.Scenes["Help"] = Help;
		EngineHost.Scenes["LevelSelect"] = LevelSelect;
		EngineHost.Scenes["Loading"] = Loading;
	}

	/// <summary>
	/// Assertions that run right after Go rely on the loaded scene's setup, so two frames are
	/// stepped after the load request.
	/// </summary>
	static void Go(string scene)
	{
		Application.LoadLevel(scene);
		EngineHost.Step(2);
	}

	/// <summary>
	/// The object is named after its click message, so Item(msg) later finds it by that name.
	/// </summary>
	static tk2dUIItem Btn(GameObject target, string msg)
	{
		var b = Make(msg, typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		b.messageTarget = target;
		b.clickMessage = msg;
		return b;
	}

	static tk2dUIItem Item(string name) => GameObject.Find(name).GetComponent<tk2dUIItem>();
	/// <summary>
	/// A star counts as shown only at full scale; any other scale counts as hidden.
	/// </summary>
	static int Shown(GameObject[] stars) => stars.Count(s => s.transform.localScale == Vector3.one);

	void Conver()
	{
		var ui = Make("UI", typeof(UI_Conver));
		set = Make("Set", typeof(UI_Setting));
		Set(ui.GetComponent<UI_Conver>(), "uiSet", set);
		Set(ui.GetComponent<UI_Conver>(), "bg", ui.AddComponent<BoxCollider>());
		// Each button name also serves as the click message sent to UI_Conver.
		foreach (var m in new[] { "PressStartBtn", "PressSetBtn", "PressHelpBtn", "PressFbBtn", "PressTtBtn", "PressMoreGamesBtn" }) Btn(ui, m);
		foreach (var m in new[] { "Sound", "Music" })
		{
			var t = Make(m, typeof(tk2dUIItem), typeof(tk2dUIToggleButton)).GetComponent<tk2dUIToggleButton>();
			t.messageTarget = set;
			t.toggleMessage = "Press" + m + "Btn";
			// The field name comes from the toggle name, e.g. "Sound" gives soundBtn, and the
			// toggle sends PressSoundBtn to UI_Setting.
			Set(set.GetComponent<UI_Setting>(), m.ToLower() + "Btn", t);
		}
		Make("Exit", typeof(ExitDown));
	}

	void Help()
	{
		var ui = Make("UI", typeof(UI_Help));
		Set(ui.GetComponent<UI_Help>(), "bg", ui.AddComponent<BoxCollider>());
		Btn(ui, "CloseBtn");
	}

	void LevelSelect()
	{
		var ui = Make("UI", levelType == typeof(Level) ? typeof(UI_LevelSelect) : typeof(UI_LevelSelect_new01));
		Btn(ui, "PressBackBtn");
		Make("NotTouch").tag = "notTouch";
		if (ui.GetComponent<UI_LevelSelect_new01>()) ui.GetComponent<UI_LevelSelect_new01>().bg = Make("bg", typeof(BoxCollider)).GetComponent<BoxCollider>();
		var cam = Make("Cam", typeof(Camera));
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographic = true;
		pages = Make("Pages", typeof(SelectCars)).GetComponent<SelectCars>();
		// Five page dots, at x = 0..4 and y = -3.
		pages.dots = dots = Enumerable.Range(0, 5).Select(i => { var d = Make("d"); d.transform.position = new Vector3(i, -3, 0); return d; }).ToArray();
		pages.dot = dot = Make("Dot");
		// Windows Car01..Car05. Only the first gets preview cars; the rest get empty arrays.
		pages.levelWindows = Enumerable.Range(1, 5).Select(i =>
		{
			var w = Make("Car0" + i, typeof(Select));
			w.transform.parent = pages.transform;
			Make("s", typeof(tk2dSprite)).transform.parent = w.transform;
			w.GetComponent<Select>().fiveCars = new GameObject[0];
			return w;
		}).ToArray();
		pages.levelWindows[0].GetComponent<Select>().fiveCars = cars = Enumerable.Range(0, 5).Select(i => Make("Five", typeof(tk2dSprite))).ToArray();
		for (int n = 1; n <= 8; n++) LevelBtn(n);
	}

	Component LevelBtn(int n)
	{
		bool old = levelType == typeof(Level);
		// The "00" format pads the number, so 7 gives Level07, the name the tests look up.
		var c = Make("Level" + n.ToString("00"), typeof(tk2dUIItem), levelType).GetComponent(levelType);
		Set(c, "levelIndexText", Make("Text", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>());
		// Level uses stars and lockSp; Level_new01 uses gainStars and lockObj.
		Set(c, old ? "stars" : "gainStars", new[] { Make("S"), Make("S"), Make("S") });
		Set(c, old ? "lockSp" : "lockObj", Make("Lock"));
		return c;
	}

	void Loading()
	{
		var ui = Make("UI", typeof(UI_Load)).GetComponent<UI_Load>();
		ui.obj = spin = Make("Spin");
		ui.dots = Enumerable.Range(0, 6).Select(i => Make("d")).ToArray();
	}

	[Fact]
	public void J01_MainMenu()
	{
		Go("Conver");
		Assert.Equal(1, PlayerPrefs.GetInt("showAd"));
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("mainmenuBgm", AudioController.CurrentMusic);
		Assert.Equal(0, set.transform.localScale.y);
		Item("PressSetBtn").Press();
		EngineHost.Advance(0.1f);
		Assert.InRange(set.transform.localScale.y, 0.1f, 0.9f);
		EngineHost.Advance(0.2f);
		Assert.Equal(Vector3.one, set.transform.localScale);
		Item("PressSetBtn").Press();
		EngineHost.Advance(0.3f);
		Assert.Equal(0, set.transform.localScale.y);
		var start = Item("PressStartBtn");
		start.Press();
		Assert.False(start.enabled);
		Assert.True(GameObject.Find("UI").GetComponent<BoxCollider>().enabled);
		EngineHost.Step();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Conver_LaterLaunchKeepsSavedShowAdAndLevel()
	{
		PlayerPrefs.SetInt("showAd", 0);
		PlayerPrefs.SetInt("level", 9);
		Go("Conver");
		Assert.Equal(0, PlayerPrefs.GetInt("showAd"));
		Assert.Equal(9, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void J02_SoundAndMusicToggles()
	{
		Game.IsSoundOn = false;
		Go("Conver");
		var sound = GameObject.Find("Sound").GetComponent<tk2dUIToggleButton>();
		var music = GameObject.Find("Music").GetComponent<tk2dUIToggleButton>();
		Assert.False(sound.IsOn);
		Assert.True(music.IsOn);
		sound.uiItem.Press();
		Assert.True(Game.IsSoundOn);
		sound.uiItem.Press();
		Assert.False(Game.IsSoundOn);
		MySoundManager.GetInstance().PlaySound(MySoundManager.fanYe);
		Assert.Empty(AudioController.PlayedSounds);
		music.uiItem.Press();
		Assert.False(Game.IsBgmOn);
		Assert.Null(AudioController.CurrentMusic);
		music.uiItem.Press();
		Assert.True(Game.IsBgmOn);
		Assert.Equal("mainmenuBgm", AudioController.CurrentMusic);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J03_Help()
	{
		Go("Help");
		Assert.Equal("mainmenuBgm", AudioController.CurrentMusic);
		Assert.False(GameObject.Find("UI").GetComponent<BoxCollider>().enabled);
		Item("CloseBtn").Press();
		EngineHost.Step();
		Assert.Equal("Conver", Application.loadedLevelName);
		EngineHost.Step();
		Item("PressHelpBtn").Press();
		EngineHost.Step();
		Assert.Equal("Help", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J04_LevelSelect()
	{
		PlayerPrefs.SetInt("level", 7);
		PlayerPrefs.SetInt("levelGainStar7", 2);
		Go("LevelSelect");
		Assert.Equal("mainmenuBgm", AudioController.CurrentMusic);
		var l7 = GameObject.Find("Level07").GetComponent<Level>();
		var l8 = GameObject.Find("Level08").GetComponent<Level>();
		Assert.Equal("7", l7.levelIndexText.text);
		Assert.Equal(2, Shown(l7.stars));
		Assert.Equal(Vector3.zero, l7.lockSp.transform.localScale);
		Assert.Equal(Vector3.one, l8.lockSp.transform.localScale);
		Item("Level08").Press();
		EngineHost.Step();
		Assert.Equal(1, Game.curLevel);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Item("Level07").Press();
		Assert.Equal(Vector3.one, GameObject.FindGameObjectWithTag("notTouch").transform.localScale);
		EngineHost.Step();
		Assert.Equal(7, Game.curLevel);
		Assert.Equal("Loading", Application.loadedLevelName);
		EngineHost.Advance(1.1f);
		Assert.Equal("City", Application.loadedLevelName);
		Go("LevelSelect");
		Item("PressBackBtn").Press();
		EngineHost.Step();
		Assert.Equal("Conver", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3)]
	public void LevelButtons_ShowSavedStars(int n)
	{
		PlayerPrefs.SetInt("levelGainStar2", n);
		Component a = null, b = null;
		EngineHost.BuildScene(() =>
		{
			Make("bg", typeof(BoxCollider));
			a = LevelBtn(2);
			levelType = typeof(Level_new01);
			b = LevelBtn(2);
		});
		EngineHost.Step();
		Assert.Equal(n, Shown(Get<GameObject[]>(a, "stars")));
		Assert.Equal(n, Shown(Get<GameObject[]>(b, "gainStars")));
	}

	[Theory, InlineData(6), InlineData(7)]
	public void LevelNew01_LockedDoesNothingOpenGoesThroughLoading(int saved)
	{
		PlayerPrefs.SetInt("level", saved);
		levelType = typeof(Level_new01);
		Go("LevelSelect");
		var l7 = GameObject.Find("Level07").GetComponent<Level_new01>();
		bool open = saved >= 7;
		Assert.Equal(open ? Vector3.zero : Vector3.one, l7.lockObj.transform.localScale);
		Assert.Equal(open ? Vector3.one : Vector3.zero, l7.levelIndexText.transform.localScale);
		Item("Level07").Press();
		Assert.Equal(open, l7.bg.enabled);
		EngineHost.Step();
		Assert.Equal(open ? 7 : 1, Game.curLevel);
		Assert.Equal(open ? "Loading" : "LevelSelect", Application.loadedLevelName);
		Assert.Equal(open ? "City" : "", Game.loadingSceneName);
	}

	[Fact]
	public void J05_PagesAndPreviewCars()
	{
		PlayerPrefs.SetInt("level", 10);
		Game.curLevel = 7;
		Go("LevelSelect");
		Assert.Equal(-12.8f, pages.transform.position.x, 3);
		Assert.Equal(dots[1].transform.position, dot.transform.position);
		Color sprite(int i) => pages.levelWindows[i].GetComponentInChildren<tk2dSprite>().color;
		Assert.Equal(Color.white, sprite(1));
		Assert.NotEqual(Color.white, sprite(2));
		Input.SetMousePosition(new Vector3(700, 360, 0));
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Input.SetMousePosition(new Vector3(650, 360, 0));
		EngineHost.Step();
		Assert.Equal(MySoundManager.fanYe, AudioController.LastSound);
		Assert.Equal(dots[2].transform.position, dot.transform.position);
		EngineHost.Advance(0.5f);
		Assert.InRange(pages.transform.position.x, -25.5f, -12.9f);
		EngineHost.Advance(0.5f);
		Assert.Equal(-25.6f, pages.transform.position.x, 3);
		Input.SetMouseButton(0, false);
		Assert.Equal(new Color(1, 1, 1, 0), cars[2].GetComponent<tk2dSprite>().color);
		var car3 = cars[2].GetComponent<tk2dSprite>();
		Item("Level03").Press();
		Assert.Equal(3, PlayerPrefs.GetInt("fiveCar"));
		EngineHost.Advance(1f);
		Assert.Equal(0, cars[0].GetComponent<tk2dSprite>().color.a);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		EngineHost.Advance(1f);
		Assert.Equal(Color.white, car3.color);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory, InlineData(5, 1), InlineData(6, 2), InlineData(24, 5)]
	public void LevelSelect_OpensOnThePageOfCurLevel(int level, int page)
	{
		Game.curLevel = level;
		Go("LevelSelect");
		Assert.Equal(-12.8f * (page - 1), pages.transform.position.x, 3);
		Assert.Equal(dots[page - 1].transform.position, dot.transform.position);
	}

	[Fact]
	public void Select02_ShowsOnlyTheSavedCarInItsSlot()
	{
		PlayerPrefs.SetInt("fiveCar", 3);
		GameObject[] five = null;
		Select02 s = null;
		EngineHost.BuildScene(() => (s = Make("Cars", typeof(Select02)).GetComponent<Select02>()).fiveCars = five = Enumerable.Range(0, 5).Select(i => Make("Car", typeof(tk2dSprite))).ToArray());
		EngineHost.Step();
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(12.8f * i, five[i].transform.position.x, 3);
			Assert.Equal(i == 2 ? Vector3.one : Vector3.zero, five[i].transform.localScale);
		}
		s.FadeOut();
		EngineHost.Advance(1.1f);
		Assert.Equal(new Color(1, 1, 1, 0), five[2].GetComponent<tk2dSprite>().color);
		s.FadeIn();
		EngineHost.Advance(1.1f);
		Assert.Equal(Color.white, five[2].GetComponent<tk2dSprite>().color);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void J06_Loading()
	{
		Game.curLevel = 30;
		Game.isWin = true;
		Game.loadingSceneName = "City";
		TimeManager.scale = 0;
		Go("Loading");
		Assert.Equal(24, Game.curLevel);
		Assert.False(Game.isWin);
		Assert.Equal(1, Time.timeScale);
		EngineHost.Advance(0.1f);
		Assert.Equal(270f, spin.transform.localEulerAngles.z, 0);
		EngineHost.Advance(0.8f);
		Assert.Equal("Loading", Application.loadedLevelName);
		EngineHost.Advance(0.2f);
		Assert.Equal("City", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Loading_KeepsLevelsBelowTheCap()
	{
		Game.curLevel = 23;
		Go("Loading");
		Assert.Equal(23, Game.curLevel);
	}

	[Fact]
	public void J31_RemoveAds()
	{
		GameObject btn = null, more = null, uni = null;
		Action scene = () =>
		{
			btn = Make("RemoveAds", typeof(RemoveAdBilling), typeof(tk2dUIItem));
			btn.GetComponent<tk2dUIItem>().messageTarget = btn;
			btn.GetComponent<tk2dUIItem>().clickMessage = "Click";
			more = Make("More", typeof(MoreGameBtn));
			more.GetComponent<MoreGameBtn>().initPos = new Vector3(3, 4, 0);
			uni = Make("Unibill", typeof(UnibillDemo));
		};
		EngineHost.BuildScene(scene);
		EngineHost.Step();
		Assert.False(uni.activeSelf);
		btn.GetComponent<tk2dUIItem>().Press();
		EngineHost.Step();
		Assert.True(btn);
		Assert.Equal("8ads_1.99", SDKManager.Instance().lastBillItem);
		Assert.False(PlayerPrefs.HasKey("removeAdsStr"));
		Assert.Equal(Vector3.zero, more.transform.localPosition);
		SDKManager.SimulatePurchaseSuccess = true;
		btn.GetComponent<tk2dUIItem>().Press();
		EngineHost.Step();
		Assert.False(btn);
		Assert.Equal(1, PlayerPrefs.GetInt("removeAdsStr"));
		Assert.True(SDKManager.Instance().interstitialsClosed);
		Assert.Equal(new Vector3(3, 4, 0), more.transform.localPosition);
		EngineHost.BuildScene(scene);
		EngineHost.Step();
		Assert.False(btn);
		Assert.Empty(EngineHost.Exceptions);
	}

	static void ExitPrefab()
	{
		var prefab = Make("ExitPrefab", typeof(ExitGame));
		foreach (var m in new[] { "Yes", "No" }) Btn(prefab, m).transform.parent = prefab.transform;
		EngineHost.RegisterPrefab("ExitGame", prefab);
	}

	/// <summary>
	/// The key is held for one frame only, so each call is a single press.
	/// </summary>
	static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		Input.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void J32_ExitAndSharing()
	{
		ExitPrefab();
		Go("Conver");
		Escape();
		Escape();
		Assert.Equal(1, SDKManager.Instance().interstitialsShown);
		GameObject.Find("ExitGame").transform.Find("No").GetComponent<tk2dUIItem>().Press();
		EngineHost.Step();
		Assert.Null(GameObject.Find("ExitGame"));
		Escape();
		GameObject.Find("ExitGame").transform.Find("Yes").GetComponent<tk2dUIItem>().Press();
		Assert.True(Application.quitRequested);
		Item("PressFbBtn").Press();
		Item("PressTtBtn").Press();
		Item("PressMoreGamesBtn").Press();
		Assert.Equal(1, FaceBookButton.opened);
		Assert.Equal(1, TwitterButton.opened);
		Assert.Equal(1, MoreGameButton.opened);
		Assert.Contains("PressMoresGamesBtn/Conver/money/0", GoogleAnalyticsV4.instance.events);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory, InlineData("Loading", false), InlineData("LevelSelect", true)]
	public void Escape_OpensExitDialogOnlyOutsideLoading(string scene, bool opens)
	{
		ExitPrefab();
		EngineHost.Scenes[scene] = () => Make("Exit", typeof(ExitDown));
		Go(scene);
		Escape();
		Assert.Equal(opens, GameObject.Find("ExitGame") != null);
	}
}
