// The start: does the engine's part for the game's first screen. It builds the main menu scene Conver
// (or, given StartSurface, the older flow's start screen) from the game's own classes, steps frames,
// presses its buttons as a player would and prints what the game did.
using System;
using UnityEngine;

/// <summary>
/// Main resets the host and runs one of two flows, chosen by the first argument, then exits with 1
/// if the host recorded any exception. Each flow registers a scene builder in EngineHost.Scenes,
/// loads it by name and steps frames so the game's components run. It then presses buttons and
/// prints the results. The builders fill in locals declared outside them, so those buttons and
/// objects are only usable after the load has run the builder.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		// Runs before any scene is built, so each run starts from the host's reset state.
		EngineHost.Reset();
		if (args.Length > 0 && args[0] == "StartSurface") StartSurface(); else Conver();
		return EngineHost.Exceptions.Count == 0 ? 0 : 1;
	}

	/// <summary>
	/// The press is routed by name: clickMessage names a method on the target object, such as
	/// PressStartBtn for UI_Conver.
	/// </summary>
	static tk2dUIItem Button(string name, GameObject target, string method)
	{
		var item = new GameObject(name).AddComponent<tk2dUIItem>();
		item.messageTarget = target;
		item.clickMessage = method;
		return item;
	}

	static void Conver()
	{
		// These are assigned inside the builder below, so they stay null until LoadLevel runs it.
		tk2dUIItem set = null, start = null;
		tk2dUIToggleButton music = null;
		GameObject panel = null;
		EngineHost.Scenes["Conver"] = () =>
		{
			new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
			var ui = new GameObject("UI");
			var conver = ui.AddComponent<UI_Conver>();
			conver.bg = ui.AddComponent<BoxCollider>();
			panel = new GameObject("SetPanel");
			conver.uiSet = panel;
			var setting = panel.AddComponent<UI_Setting>();
			setting.soundBtn = Toggle("SoundBtn", panel, "PressSoundBtn");
			setting.musicBtn = music = Toggle("MusicBtn", panel, "PressMusicBtn");
			start = Button("StartBtn", ui, "PressStartBtn");
			set = Button("SetBtn", ui, "PressSetBtn");
			Button("HelpBtn", ui, "PressHelpBtn");
		};
		Application.LoadLevel("Conver");
		// Two frames pass so the scene's components have started before any state is read.
		EngineHost.Step(2);
		Console.WriteLine(Application.loadedLevelName + ": music " + AudioController.CurrentMusic + ", showAd " + PlayerPrefs.GetInt("showAd") + ", level " + PlayerPrefs.GetInt("level") + ", settings panel y scale " + panel.transform.localScale.y);
		set.Press();
		// Gives the settings panel 0.4 s to open before its y scale is printed.
		EngineHost.Advance(0.4f);
		Console.WriteLine("settings opened: panel y scale " + panel.transform.localScale.y);
		// Pressing the toggle's item twice turns music off, then back on.
		music.uiItem.Press();
		Console.WriteLine("music off: playing " + (AudioController.CurrentMusic ?? "nothing"));
		music.uiItem.Press();
		Console.WriteLine("music on: playing " + AudioController.CurrentMusic);
		start.Press();
		EngineHost.Step();
		Console.WriteLine("start pressed: scene " + Application.loadedLevelName);
	}

	static tk2dUIToggleButton Toggle(string name, GameObject target, string method)
	{
		var go = new GameObject(name);
		// The toggle is driven through a tk2dUIItem on the same object, so the item is added
		// first.
		go.AddComponent<tk2dUIItem>();
		var toggle = go.AddComponent<tk2dUIToggleButton>();
		toggle.messageTarget = target;
		toggle.toggleMessage = method;
		return toggle;
	}

	static void StartSurface()
	{
		// Stored before the load so the scene reads them; the printout shows what GameData makes
		// of the values 2 and 1.
		PlayerPrefs.SetFloat("SoundValue", 2);
		PlayerPrefs.SetFloat("BgmValue", 1);
		tk2dUIItem start = null;
		AudioSource bgm = null, click = null;
		EngineHost.Scenes["StartSurface"] = () =>
		{
			var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
			// Background music starts in the builder so the start press can be seen to keep or
			// stop it.
			bgm = camera.AddComponent<AudioSource>();
			bgm.Play();
			var control = new GameObject("StartSurface").AddComponent<StartSurfaceControl>();
			control.b_StartGame = start = new GameObject("StartGame").AddComponent<tk2dUIItem>();
			click = start.gameObject.AddComponent<AudioSource>();
			control.b_MoreGame = new GameObject("MoreGame").AddComponent<tk2dUIItem>();
			control.b_Setting = new GameObject("Setting").AddComponent<tk2dUIItem>();
			control.b_Help = new GameObject("Help").AddComponent<tk2dUIItem>();
			control.b_Quit = new GameObject("Quit").AddComponent<tk2dUIItem>();
		};
		Application.LoadLevel("StartSurface");
		EngineHost.Step(2);
		Console.WriteLine(Application.loadedLevelName + ": sound " + (GameData.isOnSound ? "on" : "off") + ", music " + (GameData.isOnBgm ? "on" : "off") + " (background music muted: " + bgm.mute + ")");
		start.Press();
		Console.WriteLine("start pressed: click sound playing " + click.isPlaying + ", background music playing " + bgm.isPlaying);
		// The prints at 1.4 s and 1.6 s bracket the moment the scene changes after the start
		// press.
		EngineHost.Advance(1.4f);
		Console.WriteLine("after 1.4 s: scene " + Application.loadedLevelName);
		EngineHost.Advance(0.2f);
		Console.WriteLine("after 1.6 s: scene " + Application.loadedLevelName);
	}
}
