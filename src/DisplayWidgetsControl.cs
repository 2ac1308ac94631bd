/*
 * Shows this widget object only on the game's first run: a PlayerPrefs flag destroys it on later
 * starts, and clicking the first button destroys it at once.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {

	public GameObject[] widgets;

	public tk2dUIItem[] buttons;

	private float time = 0.5f;

	void OnEnable()
	{
		buttons[0].OnClick += OnDestroyDisplay;
	}
	void OnDisable()
	{
		buttons[0].OnClick -= OnDestroyDisplay;
	}
	void Start () 
	{
		// A missing key is first stored as -1, so the first run takes the else branch and writes 1
		// for every later start.
		if (!PlayerPrefs.HasKey ("Display"))
			PlayerPrefs.SetInt ("Display",-1);
		if (PlayerPrefs.GetInt ("Display", -1) == 1) {
			Destroy(this.gameObject);		
		}
		else
		{
			PlayerPrefs.SetInt ("Display",1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnGUI()
	{
	}

	void OnDestroyDisplay()
	{
		Destroy (this.gameObject);
	}
}
