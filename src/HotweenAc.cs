/*
 * Gives its object a looping tween chosen by type in Start (a continuous spin or a bob). With type
 * None, it instead turns each frame to face the helicopter.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HotweenAc : MonoBehaviour
{
	public AcType type = AcType.None;

	void Start ()
	{
		if (type == AcType.Rotate)
		{

			HOTween.To (gameObject.transform, 1, new TweenParms ().Prop ("localRotation", new Vector3 (0, 180, 0)).Loops (-1, LoopType.Incremental).Ease (EaseType.Linear));
		} else if (type == AcType.UpAndDown)
		{
			// Relative tween: it moves 0.4 down from the start position and back, forever.
			HOTween.To (gameObject.transform, 1, new TweenParms ().Prop ("localPosition", new Vector3 (0, -0.4f, 0), true).Loops (-1, LoopType.YoyoInverse).Ease (EaseType.Linear));
		}
	}

	void Update ()
	{
		if (type == AcType.None)
		{
			transform.LookAt (UI_Game.instance.helicopter.transform);
		}
	}

	public enum AcType
	{
		None,
		Rotate,
		UpAndDown,
	}
}
