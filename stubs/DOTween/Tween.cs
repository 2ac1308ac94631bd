// Stand-in for DOTween's Tween, Tweener and Sequence (Demigiant, not here): a Vector3 tween through a
// getter and setter (default ease out-quad), and a timeline of nested tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float duration;
		internal bool relative, started;
		internal LoopType loopType;
		int loops = 1;
		float elapsed;

		public Tween SetRelative()
		{
			relative = true;
			return this;
		}

		/// <summary>Plays count times in all (-1 forever).</summary>
		public Tween SetLoops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		/// <summary>Length of one loop in seconds.</summary>
		public float Duration()
		{
			return duration;
		}

		internal abstract bool Gone { get; }

		/// <summary>Sets the values at fraction t of loop number loop.</summary>
		internal abstract void Goto(int loop, float t);

		internal void GotoTime(float time)
		{
			Goto(0, duration <= 0 ? 1 : Mathf.Clamp01(time / duration));
		}

		/// <summary>Advances by dt seconds; true when finished or its target is gone.</summary>
		internal bool Step(float dt)
		{
			if (Gone)
			{
				return true;
			}
			elapsed += dt;
			// (The 1e-4 s allows for the rounding of the summed frame times.)
			bool done = duration <= 0 || (loops > 0 && elapsed >= duration * loops - 1e-4f);
			int loop = done ? Mathf.Max(loops - 1, 0) : (int)(elapsed / duration);
			float t = done ? 1 : elapsed / duration - loop;
			Goto(loop, loop % 2 == 1 && loopType == LoopType.Yoyo ? 1 - t : t);
			return done;
		}
	}

	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly Vector3 end;
		readonly bool angles;
		Vector3 from, change;

		internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool angles = false)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.duration = duration;
			this.angles = angles;
		}

		internal override bool Gone => target is not null && target == null;

		internal override void Goto(int loop, float t)
		{
			if (!started)
			{
				started = true;
				from = getter();
				change = relative ? end : end - from;
				if (angles && !relative)
				{
					// Euler angles turn the short way round.
					change = new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z));
				}
			}
			float k = t * (2 - t);
			setter(from + change * (loopType == LoopType.Incremental ? k + loop : k));
		}
	}

	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastStart;

		/// <summary>Adds the tween at the end of the sequence.</summary>
		public Sequence Append(Tween tween)
		{
			lastStart = duration;
			return Insert(duration, tween);
		}

		/// <summary>Adds the tween at the start of the last appended one.</summary>
		public Sequence Join(Tween tween)
		{
			return Insert(lastStart, tween);
		}

		public Sequence Insert(float atPosition, Tween tween)
		{
			DOTween.Nest(tween);
			items.Add(tween);
			starts.Add(atPosition);
			duration = Mathf.Max(duration, atPosition + tween.duration);
			return this;
		}

		internal override bool Gone => items.Exists(i => i.Gone);

		internal override void Goto(int loop, float t)
		{
			started = true;
			float time = t * duration;
			for (int i = 0; i < items.Count; i++)
			{
				// Tweens not reached yet keep their start values untouched.
				if (time >= starts[i] || items[i].started)
				{
					items[i].GotoTime(time - starts[i]);
				}
			}
		}
	}
}
