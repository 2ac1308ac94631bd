// Stand-in for the game engine (UnityEngine, not here): objects, game objects, components, behaviours
// and the transform hierarchy. The life cycle itself is driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each Object counts as null once its destroyed flag is set, both for == and for the bool
	/// conversion. A GameObject keeps its components in a list whose first entry is its Transform
	/// or RectTransform. Unless it is built as an asset, it also joins EngineHost.objects, the list
	/// that Find and the tag searches scan for live, active objects. A Transform stores only local
	/// values and works out world position, rotation and scale by walking up its parents.
	/// </summary>
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => EngineHost.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, null);
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) EngineHost.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool keep, asset;
		[NonSerialized] Transform tf;
		bool self = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			asset = EngineHost.makingAsset;
			tf = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			tf.gameObject = this; components.Add(tf);
			if (!asset) EngineHost.objects.Add(this);
			foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform => tf;
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (self == value) return;
			bool before = activeInHierarchy; self = value;
			if (before != activeInHierarchy) EngineHost.ActivationChanged(this, !before);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this; components.Add(c);
			EngineHost.Added(c);
			return c;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var go in EngineHost.Hierarchy(this))
				if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy && !asset) return;
			bool got = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) got |= EngineHost.CallMessage(c, method, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string first = name.TrimStart('/').Split('/')[0];
				foreach (var root in Live().Where(g => g.transform.parent == null && g.name == first))
				{
					var t = root.transform.Find(name.TrimStart('/').Substring(first.Length).TrimStart('/'));
					if (t && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Live().FirstOrDefault(g => g.name == name);
		}
		/// <summary>
		/// A tag that no object carries gives null and any string is accepted, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Live().Where(g => g.tag == tag).ToArray();
		static IEnumerable<GameObject> Live() => EngineHost.objects.Where(g => !g.destroyed && g.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too, unlike Unity, whose GetComponentInParent skips
			// components on inactive objects by default.
			for (var t = transform; t != null; t = t.parent) { var c = t.GetComponent<T>(); if (c != null && !c.Equals(null)) return c; }
			return default(T);
		}
		public void SendMessage(string method) => go.SendMessage(method);
		public void SendMessage(string method, object value) => go.SendMessage(method, value);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string method, float time) => EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = method, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string method, float time, float repeatRate) => EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = method, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke(string method) => EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == method);
		public bool IsInvoking(string method) => EngineHost.invokes.Any(i => i.owner == this && i.method == method);

		/// <summary>
		/// Starts even on an inactive object, where Unity logs an error and starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			EngineHost.coroutines.Add(co);
			EngineHost.Resume(co);
			return co;
		}
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool before = gameObject.activeInHierarchy;
			par?.children.Remove(this);
			par = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				if (p != null) { var s = p.lossyScale; ls = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z); } else ls = scale;
			}
			if (before != gameObject.activeInHierarchy) EngineHost.ActivationChanged(gameObject, !before);
		}
		public Transform root => par == null ? this : par.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// Any root gives 0 and SetSiblingIndex ignores roots, unlike Unity, where root objects
		/// keep their own order in the scene.
		/// </summary>
		public int GetSiblingIndex() => par == null ? 0 : par.children.IndexOf(this);
		public void SetSiblingIndex(int i) { if (par == null) return; par.children.Remove(this); par.children.Insert(Mathf.Clamp(i, 0, par.children.Count), this); }
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lp + lr * Vector3.Scale(ls, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
			return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.World ? v : TransformDirection(v);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			var q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 point) => LookAt(point, Vector3.up);
		public void LookAt(Vector3 point, Vector3 worldUp) { if (point != position) rotation = Quaternion.LookRotation(point - position, worldUp); }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes the local position's x and y, unlike Unity, which measures the pivot's
		/// position from the anchors' reference point.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta, anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Built from sizeDelta alone and centred on the origin, unlike Unity, which places it by
		/// the pivot (x = -pivot.x * width) and also sizes it from the anchors.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 size => new Vector2(width, height);
	}
}
