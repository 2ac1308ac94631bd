/*
 * Holds game-wide state in static fields shared by the level controller and the menus: pause,
 * game-over and win flags, sound settings, the countdown time, the star time thresholds and the
 * current level index. GameMain.Start writes the per-level values and the menus read them. Static
 * helpers clear the flags, load scenes and spawn the loading object.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {

	public static bool isStop;

	public static bool isGameOver;

	public static bool isWin;

	public static bool isDebugVersioin;

	public static bool isEnglisgVersion;

	public static bool isOnSound = true;

	public static bool isOnBgm = true;

	public static float soundValue = 1.0f;

	public static float bgmValue = 1.0f;

	public static bool isPC = true;

	public static float gameTime = 30.0f;

	public static int winGold = 20;

	public static int winGilver = 10;

	public static int winCopper = 5;

	public static GameObject loadingPlayerPrefs;

	public static int currentLevel = 1;

	public static int totalLevel = 20;

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Clears only the pause, game-over and win flags; gameTime and the thresholds keep their
	/// values until GameMain.Start writes them again.
	/// </summary>
	public static void Reset()
	{
		GameData.isGameOver = false;
		GameData.isStop = false;		
		GameData.isWin = false;
	}

	public static void SetSound(bool isOn)
	{
		isOnSound = isOn;
		tk2dUIAudioManager.Instance.SetSound(isOn);
	}

	/// <summary>
	/// After the wait, stores the target scene name (currentLevel 3 gives "Level3") in
	/// changeScene.changeSceneName, then loads LoadLevelScene.
	/// </summary>
	public static IEnumerator WaitAndLoadLevel(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		changeScene.changeSceneName = "Level" + currentLevel;
		Application.LoadLevel ("LoadLevelScene");
	}

	public static IEnumerator Wait(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);		
	}

	/// <summary>
	/// loadingPlayerPrefs must be set first; GameMain.Start assigns it.
	/// </summary>
	public static void InstantiateLoading()
	{
		GameObject.Instantiate (GameData.loadingPlayerPrefs);
	}

	public static void MoreGames()
	{
		Debug.Log("MoreGame");
	}

	public static void Rate()
	{
		Debug.Log ("Rate");
	}

	public static void LoadChooseLevel()
	{
		Application.LoadLevel ("ChooseLevel");
	}

	public static void LoadStartSurface()
	{
		Application.LoadLevel("StartSurface");
	}
}
