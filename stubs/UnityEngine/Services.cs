// Stand-in for the game engine (UnityEngine, not here): time, application and level loading,
// PlayerPrefs (in memory), Resources, input set by the host, the debug log, yield instructions and the
// attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Time advances only when the host calls Tick, which scales the frame time by timeScale. Input
	/// keeps held keys and buttons across frames, while EndFrame empties the one-frame press and
	/// release sets. An AsyncOperation reports done once EngineHost has cleared its pending level
	/// name.
	/// </summary>
	public static class Time
	{
		static float scale = 1;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = EngineHost.FrameTime;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
		internal static void Tick(float dt) { unscaledDeltaTime = dt; deltaTime = dt * scale; time += deltaTime; unscaledTime += dt; frameCount++; }
		internal static void Reset() { scale = 1; time = unscaledTime = deltaTime = unscaledDeltaTime = 0; frameCount = 0; fixedDeltaTime = EngineHost.FrameTime; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, Android = 11 }
	public enum SystemLanguage { Chinese = 6, English = 10 }

	public static class Application
	{
		/// <summary>Set by the host: the device the game runs on.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>True once the game asked to quit.</summary>
		public static bool quitRequested { get; internal set; }
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}
		/// <summary>
		/// Only raises quitRequested and the game keeps running until the host acts, whereas Unity
		/// shuts the player down.
		/// </summary>
		public static void Quit() => quitRequested = true;
		/// <summary>
		/// Does nothing, while Unity opens the address in the browser.
		/// </summary>
		public static void OpenURL(string url) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>An asynchronous level load: done once the level has loaded at the end of the frame.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => EngineHost.pendingLevel == null;
		public float progress => isDone ? 1 : 0;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Resources
	{
		/// <summary>Returns what the host registered under the path (EngineHost.RegisterPrefab), else null.</summary>
		public static Object Load(string path) => EngineHost.Load(path);
	}

	public enum KeyCode { Space = 32, A = 97, D = 100, F = 102, G = 103, P = 112, R = 114, T = 116, W = 119, UpArrow = 273, RightArrow = 275, LeftArrow = 276, RightShift = 303, LeftShift = 304, Escape = 27 }
	public enum TouchPhase { Began, Moved, Ended = 3, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the host sets it between frames; presses and releases last one frame.</summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
		public static bool GetMouseButton(int button) => mouse[button];
		public static bool GetMouseButtonDown(int button) => mouseDown[button];
		public static bool GetMouseButtonUp(int button) => mouseUp[button];
		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static Touch GetTouch(int index) => touchList[index];

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !mouse[button]) mouseDown[button] = true;
			if (!pressed && mouse[button]) mouseUp[button] = true;
			mouse[button] = pressed;
		}
		public static void SetMousePosition(Vector3 position) => mousePosition = position;
		public static void SetTouches(params Touch[] list) => touchList = list;
		internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = new bool[3]; mouseUp = new bool[3]; }
		internal static void Reset() { held.Clear(); EndFrame(); mouse = new bool[3]; axes.Clear(); touchList = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
		public static void LogException(Exception e) => Console.Error.WriteLine(e);
		public static void LogException(Exception e, Object context) => Console.Error.WriteLine(e);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string path) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
