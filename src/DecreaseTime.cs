/*
 * Floats the object up one unit in half a second and fades the child text's top colour to clear
 * red over one second, ignoring time scale, then destroys the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class DecreaseTime : MonoBehaviour {
	// Use this for initialization
	void Start () {
		HOTween.To (gameObject.transform, 0.5f, new TweenParms().Prop ("position", Vector3.up, true));
		EasyFontTextMesh textMesh = gameObject.GetComponentInChildren<EasyFontTextMesh> ();
		HOTween.To (textMesh, 1.0f, new TweenParms().Prop("FontColorTop", new Color(1, 0, 0, 0)).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(DestorySelf));
	}

	private void DestorySelf (){
		Destroy (gameObject);
	}
}
