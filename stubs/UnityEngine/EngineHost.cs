// Stand-in for the game engine (UnityEngine, not here): the scene, the frame loop and the life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, OnAnimatorIK, LateUpdate, OnDisable, OnDestroy called by name),
// Invoke, coroutines, Instantiate and Destroy. The host (a test or the example) does what the engine
// and its scene data did: it builds scenes, registers prefabs and steps frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool makingAsset;
		static List<Component> deferred;
		static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static string pendingLevel;

		/// <summary>Builders of the named scenes: Application.LoadLevel(name) calls Scenes[name].</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Exceptions the game's scripts threw; the engine logs them and goes on.</summary>
		public static List<Exception> Exceptions = new List<Exception>();
		/// <summary>Raised by Reset so that stand-ins with static state can clear it.</summary>
		public static event Action Resetting;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); prefabs.Clear(); Scenes.Clear(); Exceptions.Clear();
			deferred = null; pendingLevel = null; makingAsset = false;
			// Random restarts from seed 1 at every Reset, so runs repeat; the engine seeds it
			// differently on each run.
			PlayerPrefs.DeleteAll(); Time.Reset(); Input.Reset(); Random.rng = new System.Random(1);
			Application.platform = RuntimePlatform.Android; Application.loadedLevelName = ""; Application.quitRequested = false;
			Resetting?.Invoke();
		}

		/// <summary>Creates objects as a scene load would: Awake and OnEnable wait until build returns.</summary>
		public static void BuildScene(Action build)
		{
			var outer = deferred; deferred = new List<Component>();
			try { build(); }
			finally
			{
				var list = deferred; deferred = outer;
				foreach (var c in list.Where(c => c is MonoBehaviour mb && !mb.awoken && !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy).ToList())
					Awaken((MonoBehaviour)c);
			}
		}

		/// <summary>Makes a prefab that Resources.Load(path) returns; it leaves the scene.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			foreach (var go in Hierarchy(prefab)) { go.asset = true; objects.Remove(go); }
			prefabs[path] = prefab;
		}
		internal static Object Load(string path) => prefabs.TryGetValue(path, out var o) ? o : null;

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
		public static void Advance(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame(); }

		static void Frame()
		{
			Time.Tick(FrameTime);
			var all = Behaviours();
			foreach (var b in all) if (Alive(b) && !b.started) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs once per frame here whenever time moves; the engine runs it as many
			// times as fixed steps fit in the scaled frame time.
			if (Time.timeScale > 0) foreach (var b in all) if (Alive(b) && b.started) Call(b, "FixedUpdate");
			foreach (var b in all) if (Alive(b) && b.started) Call(b, "Update");
			foreach (var inv in invokes.ToList())
			{
				if (inv.at > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, 1e-4f);
				if (inv.owner) Call(inv.owner, inv.method);
			}
			foreach (var co in coroutines.ToList()) if (Ready(co)) Resume(co);
			// The animators' IK pass: behaviours beside an enabled Animator get OnAnimatorIK(layer 0).
			foreach (var b in all) if (Alive(b) && b.started && b.GetComponent<Animator>() is Animator an && an.enabled) CallMessage(b, "OnAnimatorIK", 0);
			foreach (var b in all) if (Alive(b) && b.started) Call(b, "LateUpdate");
			Input.EndFrame();
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); if (d.obj) DestroyNow(d.obj); }
			coroutines.RemoveAll(c => c.done);
			if (pendingLevel != null) LoadLevel();
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		static bool Alive(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		static void LoadLevel()
		{
			string name = pendingLevel; pendingLevel = null;
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			if (Scenes.TryGetValue(name, out var build)) BuildScene(build);
		}

		// ---- life cycle ----
		internal static void Added(Component c)
		{
			if (c.gameObject.asset || !(c is MonoBehaviour mb)) return;
			if (deferred != null) deferred.Add(c);
			else if (c.gameObject.activeInHierarchy) Awaken(mb);
		}
		static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}
		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			if (root.asset || deferred != null) return;
			foreach (var go in Hierarchy(root).Where(g => g == root || g.activeSelf).ToList())
			{
				if (nowActive && !go.activeInHierarchy) continue;
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed) continue;
					if (nowActive) { if (!mb.awoken) Awaken(mb); else if (mb.enabled) Call(mb, "OnEnable"); }
					else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				}
			}
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (var t in root.transform.children.ToList()) foreach (var g in Hierarchy(t.gameObject)) yield return g;
		}

		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		/// <summary>Calls a parameterless method by name, as the engine calls its messages.</summary>
		internal static void Call(Component c, string name)
		{
			var m = Find(c.GetType(), name, 0);
			if (m != null) Run(c, m, null);
		}
		internal static bool CallMessage(Component c, string name, object value)
		{
			var m = Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0);
			if (m == null) return false;
			if (m.GetParameters().Length == 0) { Run(c, m, null); return true; }
			var p = m.GetParameters()[0].ParameterType;
			Run(c, m, new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) });
			return true;
		}
		static void Run(Component c, MethodInfo m, object[] args)
		{
			try
			{
				var r = m.Invoke(c, args);
				// Any message that returns an IEnumerator starts a coroutine here; the engine does
				// so only for Start and some event messages, and rejects Update as a coroutine.
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Exceptions.Add(ex.InnerException); Debug.LogException(ex.InnerException); }
		}

		// ---- coroutines ----
		static bool Ready(Coroutine co)
		{
			if (co.done) return false;
			switch (co.wait)
			{
				case WaitForSeconds w: return Time.time >= w.until;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}
		internal static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; break; }
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Exceptions.Add(ex); Debug.LogException(ex); co.done = true; break; }
				if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
				var y = e.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
				co.wait = y;
				break;
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) => doomed.Add((obj, Time.time + t));
		/// <summary>
		/// A Transform falls to the last branch and is only marked destroyed; the engine refuses to
		/// destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy;
				foreach (var g in Hierarchy(go).Reverse().ToList())
				{
					foreach (var c in g.components.ToList()) Kill(c, wasActive);
					g.destroyed = true; objects.Remove(g);
				}
				go.transform.par?.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform)) { Kill(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}
		static void Kill(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var outer = deferred; deferred = new List<Component>();
			GameObject copy;
			try
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				copy.transform.localPosition = position ?? src.transform.position;
				copy.transform.localRotation = rotation ?? src.transform.rotation;
				foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			finally { var list = deferred; deferred = outer; foreach (var c in list) Added(c); }
			return original is GameObject ? copy : map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			map[src] = go; map[src.transform] = go.transform;
			var t = go.transform;
			if (parent != null) { t.par = parent; parent.children.Add(t); }
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (src.transform is RectTransform r) ((RectTransform)t).sizeDelta = r.sizeDelta;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go; go.components.Add(n); map[c] = n; deferred.Add(n);
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
					if (f.IsNotSerialized || f.IsInitOnly || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (Copyable(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}
		static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || (t.IsClass && t.Attributes.HasFlag(TypeAttributes.Serializable) && !typeof(Delegate).IsAssignableFrom(t));
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(CopyValue(x, map));
					return list;
				case string _: return v;
			}
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || !type.Attributes.HasFlag(TypeAttributes.Serializable) || typeof(Delegate).IsAssignableFrom(type)) return v;
			var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}
}
