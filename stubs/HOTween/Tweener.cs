// Stand-in for HOTween's tweener and property plugins (Holoville, not here): one running tween, and
// the reflection access that reads and writes a named Vector3, Quaternion (as euler angles), Color or
// float member; plus the ease curves.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	internal class Tweener
	{
		internal readonly object target;
		internal readonly UpdateType update;
		internal readonly TweenDelegate.TweenCallback onComplete;
		internal bool dead;
		readonly float duration;
		readonly TweenParms p;
		float delay, elapsed;
		bool started;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			p = parms;
			update = parms.update;
			onComplete = parms.onComplete;
			delay = parms.delay;
			foreach (TweenProp prop in parms.props)
			{
				prop.Bind(target.GetType());
			}
		}

		/// <summary>Advances by dt seconds; true once, when the tween completes.</summary>
		internal bool Step(float dt)
		{
			if (target is UnityEngine.Object o && o == null)
			{
				dead = true;
				return false;
			}
			if (delay > 0)
			{
				// (The 1e-4 s allow for the rounding of the summed frame times.)
				delay -= dt;
				if (delay > 1e-4f)
				{
					return false;
				}
				dt = Mathf.Max(-delay, 0);
				delay = 0;
			}
			if (!started)
			{
				started = true;
				foreach (TweenProp prop in p.props)
				{
					prop.Begin(target);
				}
			}
			elapsed += dt;
			bool done = duration <= 0 || (p.loops > 0 && elapsed >= duration * p.loops - 1e-4f);
			int loop = done ? Mathf.Max(p.loops - 1, 0) : (int)(elapsed / duration);
			float t = done ? 1 : elapsed / duration - loop;
			bool back = loop % 2 == 1 && (p.loopType == LoopType.Yoyo || p.loopType == LoopType.YoyoInverse);
			float k = !back ? Ease(p.ease, t) : p.loopType == LoopType.Yoyo ? Ease(p.ease, 1 - t) : 1 - Ease(p.ease, t);
			if (p.loopType == LoopType.Incremental)
			{
				k += loop;
			}
			foreach (TweenProp prop in p.props)
			{
				prop.Set(target, k);
			}
			dead = done;
			return done;
		}

		internal static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI / 2);
				case EaseType.EaseInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
				case EaseType.EaseOutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
				default: return t * (2 - t);
			}
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	internal class TweenProp
	{
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		readonly string name;
		readonly object end;
		readonly bool relative;
		PropertyInfo property;
		FieldInfo field;
		Type type;
		float[] from, delta;

		internal TweenProp(string name, object end, bool relative)
		{
			this.name = name;
			this.end = end;
			this.relative = relative;
		}

		/// <summary>Finds the property or field on the target's type.</summary>
		internal void Bind(Type t)
		{
			property = t.GetProperty(name, Flags);
			field = property == null ? t.GetField(name, Flags) : null;
			if (property == null && field == null)
			{
				throw new MissingMemberException(t.Name, name);
			}
			type = property != null ? property.PropertyType : field.FieldType;
		}

		/// <summary>Takes the start value and works out the change.</summary>
		internal void Begin(object target)
		{
			from = Values(property != null ? property.GetValue(target) : field.GetValue(target));
			float[] to = Values(end);
			delta = new float[from.Length];
			for (int i = 0; i < from.Length; i++)
			{
				// An absolute rotation turns each euler axis the short way round.
				if (type == typeof(Quaternion) && !relative)
				{
					from[i] = to[i] - Mathf.DeltaAngle(from[i], to[i]);
				}
				delta[i] = relative ? to[i] : to[i] - from[i];
			}
		}

		/// <summary>Writes start + change * k.</summary>
		internal void Set(object target, float k)
		{
			float[] v = new float[from.Length];
			for (int i = 0; i < v.Length; i++)
			{
				v[i] = from[i] + delta[i] * k;
			}
			object value = type == typeof(Vector3) ? new Vector3(v[0], v[1], v[2])
				: type == typeof(Quaternion) ? Quaternion.Euler(v[0], v[1], v[2])
				: type == typeof(Color) ? new Color(v[0], v[1], v[2], v[3])
				: (object)v[0];
			if (property != null)
			{
				property.SetValue(target, value);
			}
			else
			{
				field.SetValue(target, value);
			}
		}

		static float[] Values(object v)
		{
			if (v is Quaternion q)
			{
				v = q.eulerAngles;
			}
			// In this stub only Vector3, Quaternion, Color and float members tween: any other
			// type, such as Vector2, fails in Convert.ToSingle. An int member reads here but fails
			// when Set writes a float back. HOTween differs, because its plugins also tween
			// Vector2, Vector4, Rect, int and string members.
			return v is Vector3 a ? new[] { a.x, a.y, a.z }
				: v is Color c ? new[] { c.r, c.g, c.b, c.a }
				: new[] { Convert.ToSingle(v) };
		}
	}
}
