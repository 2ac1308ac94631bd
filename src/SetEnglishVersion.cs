using UnityEngine;

/// <summary>
/// Holds a sprite field and does nothing at runtime.
/// </summary>
public class SetEnglishVersion : MonoBehaviour {
	private tk2dSprite sprite;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
