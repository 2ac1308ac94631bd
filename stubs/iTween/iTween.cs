// Stand-in for iTween (not here): MoveTo/MoveFrom/MoveAdd, ScaleTo/ScaleFrom and RotateTo move a
// GameObject's transform over time, driven by a hidden runner object; Hash keys time, delay, x, y, z,
// position, amount, scale, rotation, islocal, easetype, name, oncomplete (a message sent to the object
// when done); StopByName.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All tweens live in one shared runner object, made on first use. Launch reads the hash into a
/// Tween and begins it at once unless a delay is given. Update then counts down delays, lets Begin
/// fix the start and end values, and sets the eased value each frame. When a tween finishes, Update
/// sends oncomplete and drops it. Tweens whose object is gone are dropped without a message.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutExpo, easeOutBack }

	enum Kind { Move, Scale, Rotate }

	class Tween
	{
		public GameObject go;
		public Hashtable args;
		public Kind kind;
		public bool fromMode, local, begun, dead;
		public float delay, time, elapsed;
		public EaseType ease;
		public Vector3 a, b;
	}

	static iTween runner;

	readonly List<Tween> tweens = new List<Tween>();

	/// <summary>Builds the argument table from key, value pairs; keys are matched in any case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { Launch(target, Hash("position", position, "time", time), Kind.Move, true); }
	public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveTo(target, Hash("amount", amount, "time", time)); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }

	public static void StopByName(string name)
	{
		if (runner != null)
		{
			foreach (Tween t in runner.tweens)
			{
				t.dead |= name == (string)t.args["name"];
			}
			runner.tweens.RemoveAll(t => t.dead);
		}
	}

	static void Launch(GameObject go, Hashtable args, Kind kind, bool fromMode)
	{
		if (runner == null)
		{
			GameObject host = new GameObject("iTween");
			DontDestroyOnLoad(host);
			runner = host.AddComponent<iTween>();
		}
		object ease = args["easetype"];
		Tween t = new Tween
		{
			go = go, args = args, kind = kind, fromMode = fromMode,
			local = args["islocal"] is bool l && l,
			delay = Number(args, "delay", 0),
			time = Number(args, "time", 1),
			ease = ease is EaseType e ? e : ease is string s && Enum.TryParse(s, true, out EaseType named) ? named : EaseType.easeOutExpo,
		};
		runner.tweens.Add(t);
		if (t.delay <= 0)
		{
			Begin(t);
		}
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>Takes the start value and works out the end value (for From tweens, the other way round).</summary>
	static void Begin(Tween t)
	{
		t.begun = true;
		Transform tr = t.go.transform;
		Vector3 cur = Get(t), end = cur;
		object given = t.args[t.kind == Kind.Move ? "position" : t.kind == Kind.Scale ? "scale" : "rotation"];
		if (given is Vector3 v)
		{
			end = v;
		}
		if (t.args["amount"] is Vector3 amount)
		{
			end = cur + (t.local ? tr.localRotation : tr.rotation) * amount;
		}
		end = new Vector3(Number(t.args, "x", end.x), Number(t.args, "y", end.y), Number(t.args, "z", end.z));
		t.a = t.fromMode ? end : cur;
		t.b = t.fromMode ? cur : end;
		if (t.kind == Kind.Rotate)
		{
			// Each euler axis turns the short way round.
			t.a = t.b - new Vector3(Mathf.DeltaAngle(t.a.x, t.b.x), Mathf.DeltaAngle(t.a.y, t.b.y), Mathf.DeltaAngle(t.a.z, t.b.z));
		}
		Set(t, t.a);
	}

	static Vector3 Get(Tween t)
	{
		Transform tr = t.go.transform;
		return t.kind == Kind.Scale ? tr.localScale
			: t.kind == Kind.Rotate ? (t.local ? tr.localEulerAngles : tr.eulerAngles)
			: t.local ? tr.localPosition : tr.position;
	}

	static void Set(Tween t, Vector3 v)
	{
		Transform tr = t.go.transform;
		if (t.kind == Kind.Scale)
		{
			tr.localScale = v;
		}
		else if (t.kind == Kind.Rotate && t.local)
		{
			tr.localEulerAngles = v;
		}
		else if (t.kind == Kind.Rotate)
		{
			tr.eulerAngles = v;
		}
		else if (t.local)
		{
			tr.localPosition = v;
		}
		else
		{
			tr.position = v;
		}
	}

	void Update()
	{
		// A snapshot, because oncomplete messages start and stop tweens.
		foreach (Tween t in tweens.ToArray())
		{
			if (t.dead || t.go == null)
			{
				t.dead = true;
				continue;
			}
			float dt = Time.deltaTime;
			if (!t.begun)
			{
				// (The 1e-4 s allow for the rounding of the summed frame times.)
				t.delay -= dt;
				if (t.delay > 1e-4f)
				{
					continue;
				}
				dt = Mathf.Max(-t.delay, 0);
				Begin(t);
			}
			t.elapsed += dt;
			float k = t.elapsed >= t.time - 1e-4f ? 1 : t.elapsed / t.time;
			Set(t, t.a + (t.b - t.a) * Ease(t.ease, k));
			if (k >= 1)
			{
				t.dead = true;
				if (t.args["oncomplete"] is string message)
				{
					t.go.SendMessage(message);
				}
			}
		}
		tweens.RemoveAll(t => t.dead);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case EaseType.easeInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
			case EaseType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
			default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		}
	}
}
