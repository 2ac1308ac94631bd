// Stand-in for HOTween's TweenParms (Holoville, not here): the chained settings of one tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<TweenProp> props = new List<TweenProp>();
		internal int loops = 1;
		internal LoopType loopType;
		internal EaseType ease = EaseType.EaseOutQuad;
		internal UpdateType update;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		/// <summary>Tweens member <paramref name="name"/> to endValue, or by it when relative.</summary>
		public TweenParms Prop(string name, object endValue, bool isRelative = false)
		{
			props.Add(new TweenProp(name, endValue, isRelative));
			return this;
		}

		/// <summary>Plays count times in all (-1 forever).</summary>
		public TweenParms Loops(int count, LoopType type)
		{
			loops = count;
			loopType = type;
			return this;
		}

		public TweenParms Ease(EaseType type)
		{
			ease = type;
			return this;
		}

		public TweenParms UpdateType(UpdateType type)
		{
			update = type;
			return this;
		}

		public TweenParms Delay(float seconds)
		{
			delay = seconds;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}
	}
}
