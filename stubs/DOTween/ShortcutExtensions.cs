// Stand-in for DOTween's Transform shortcuts (Demigiant, not here): DOMove, DOMoveX, DOMoveY,
// DORotate (euler angles) and DOScaleY, each a Tweener on that transform.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Each shortcut builds a Tweener on the transform that reads the whole vector and writes back
	/// only its own axes.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, () => target.position,
				v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration));
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, () => target.position,
				v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, true));
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return DOTween.Play(new Tweener(target, () => target.localScale,
				v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue, 0), duration));
		}
	}
}
