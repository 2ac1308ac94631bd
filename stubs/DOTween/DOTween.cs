// Stand-in for DOTween (Demigiant, not here): DOTween.Init, To and Sequence; tweens and sequences play
// on a hidden runner object each frame on scaled time, with loops (restart, yoyo, incremental) and
// relative ends; a tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Yoyo = 1, Incremental }

	public enum LogBehaviour { ErrorsOnly }

	public static class DOTween
	{
		static DOTweenRunner runner;

		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			Runner();
		}

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return Play(new Tweener(null, getter, setter, endValue, duration));
		}

		public static Sequence Sequence()
		{
			return Play(new Sequence());
		}

		internal static T Play<T>(T tween) where T : Tween
		{
			Runner().tweens.Add(tween);
			return tween;
		}

		/// <summary>A tween put into a sequence is played by the sequence, not by the runner.</summary>
		internal static void Nest(Tween tween)
		{
			Runner().tweens.Remove(tween);
		}

		static DOTweenRunner Runner()
		{
			if (runner == null)
			{
				GameObject go = new GameObject("DOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			return runner;
		}
	}

	internal class DOTweenRunner : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.Step(Time.deltaTime))
				{
					tweens.Remove(t);
				}
			}
		}
	}
}
