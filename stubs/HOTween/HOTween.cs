// Stand-in for the HOTween tween library (Holoville, not here): HOTween.To moves the named properties
// or fields of any object over time, driven by a hidden runner object; Kill and IsTweening by target.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public enum LoopType { Yoyo = 1, Incremental, YoyoInverse }

	public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutBack }

	public enum UpdateType { Update, FixedUpdate, TimeScaleIndependentUpdate }

	/// <summary>
	/// The runner: one hidden object kept across scenes, holding the running tweens, made when the
	/// first tween starts (again if it was destroyed).
	/// </summary>
	public class HOTween : MonoBehaviour
	{
		static HOTween runner;

		readonly List<Tweener> tweens = new List<Tweener>();

		public static void To(object target, float duration, TweenParms parms)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTween>();
			}
			runner.tweens.Add(new Tweener(target, duration, parms));
		}

		public static void Kill(object target)
		{
			if (runner == null)
			{
				return;
			}
			foreach (Tweener t in runner.tweens)
			{
				if (t.target == target)
				{
					t.dead = true;
				}
			}
			runner.tweens.RemoveAll(t => t.dead);
		}

		public static bool IsTweening(object target)
		{
			return runner != null && runner.tweens.Exists(t => !t.dead && t.target == target);
		}

		void Update()
		{
			Run(UpdateType.Update, Time.deltaTime);
			Run(UpdateType.TimeScaleIndependentUpdate, Time.unscaledDeltaTime);
		}

		void FixedUpdate()
		{
			Run(UpdateType.FixedUpdate, Time.deltaTime);
		}

		void Run(UpdateType update, float dt)
		{
			// A snapshot, because completion callbacks start and kill tweens.
			foreach (Tweener t in tweens.ToArray())
			{
				if (!t.dead && t.update == update && t.Step(dt) && t.onComplete != null)
				{
					t.onComplete();
				}
			}
			tweens.RemoveAll(t => t.dead);
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
