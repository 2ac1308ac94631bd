using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// A UI part hidden and shown by its id, e.g. the win overlay's buttons ("winOverButton"), hidden
/// until the star reveal ends. Showing scales it up from zero, ignoring the time scale.
/// </summary>
public class UITween : MonoBehaviour {
	public string id;
	static List<UITween> tweens = new List<UITween> ();
	// Ids hidden now; a part that wakes later with such an id starts hidden.
	static List<string> hiddenIds = new List<string> ();
	Vector3 showScale;

	void Awake () {
		showScale = transform.localScale;
		tweens.Add (this);
		if (hiddenIds.Contains (id)) {
			gameObject.SetActive (false);
		}
	}

	void OnDestroy () {
		tweens.Remove (this);
	}

	public static void SetTweenHide (string id) {
		if (!hiddenIds.Contains (id)) {
			hiddenIds.Add (id);
		}
		foreach (UITween t in tweens) {
			if (t && t.id == id) {
				t.gameObject.SetActive (false);
			}
		}
	}

	public static void ShowTween (string id) {
		hiddenIds.Remove (id);
		foreach (UITween t in tweens) {
			if (t && t.id == id) {
				t.gameObject.SetActive (true);
				t.transform.localScale = Vector3.zero;
				HOTween.To (t.transform, 0.3f, new TweenParms ().Prop ("localScale", t.showScale).UpdateType (UpdateType.TimeScaleIndependentUpdate));
			}
		}
	}
}
