/*
 * Runs the level-complete panel. Start hides the stars and buttons, then picks a grade of 0 to 3
 * stars by comparing the remaining time with GameData's thresholds. Each earned star scales in 0.8
 * s after the previous one with a chime of rising pitch, and the buttons appear once the last star
 * has started. The grade is saved if it beats the stored one. The buttons replay the level,
 * advance to the next, or leave for the level list or the start screen.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour {

	public GameObject s1;
	public GameObject s2;
	public GameObject s3;

	public tk2dUIItem nextButton;
	public tk2dUIItem backButton;
	public tk2dUIItem resetButton;
	public tk2dUIItem chooseButton;

	public GameObject loadingPlayerPrefs;

	public float showtime = 0;

	public AudioSource starSound;
	public AudioSource winSound;

	void OnEnable()
	{
		chooseButton.OnClick += GameData.LoadChooseLevel;
		backButton.OnClick += GameData.LoadStartSurface;
	}
	void OnDisable()
	{
		chooseButton.OnClick -= GameData.LoadChooseLevel;
		backButton.OnClick -= GameData.LoadStartSurface;
	}
	void LoadChooseLevel()
	{
		Application.LoadLevel ("ChooseLevel");
	}
	void LoadStartSuiface()
	{
		Application.LoadLevel ("StartSurface");
	}
	void SaveGrade()
	{
		int grade = 0;
		// Higher thresholds are tested first, so with thresholds 20, 10 and 5, a remaining time of
		// 12 s gives grade 2.
		if (GameData.gameTime >= GameData.winGold) {
			grade = 3;		
		}
		else if (GameData.gameTime >= GameData.winGilver) {
			grade = 2;		
		}
		else if(GameData.gameTime >= GameData.winCopper)
		{
			grade = 1;
		}
		else
		{
			grade = 0;
		}
		// Debug builds keep their grades under separate keys. A missing key reads as -1, so even
		// grade 0 is saved on the first clear.
		if (GameData.isDebugVersioin)
		{
			// 当前成绩 大于保存成绩
			if(grade > PlayerPrefs.GetInt("DebugLevel"+GameData.currentLevel,-1))
			{
				// 如果等级大于存档等级 刷新存档
				PlayerPrefs.SetInt("DebugLevel"+GameData.currentLevel,grade);
			}
		}
		else{
			if(grade > PlayerPrefs.GetInt("Level"+GameData.currentLevel,-1))
			{
				// 如果等级大于存档等级 刷新存档
				PlayerPrefs.SetInt("Level"+GameData.currentLevel,grade);
			}
		}
	}
	void Start () 
	{
		resetButton.OnClick += OnReset;
		nextButton.OnClick += OnNextLevel;

		s1.transform.localScale = new Vector3 (0, 0, 1);
		s2.transform.localScale = new Vector3 (0, 0, 1);
		s3.transform.localScale = new Vector3 (0, 0, 1);

		nextButton.transform.localScale = new Vector3 (0, 0, 1);
		backButton.transform.localScale = new Vector3 (0, 0, 1);
		resetButton.transform.localScale = new Vector3 (0, 0, 1);
		chooseButton.transform.localScale = new Vector3 (0, 0, 1);

		if (GameData.gameTime >= GameData.winGold) 
		{
			// showtime is the delay before the buttons appear and equals the last star's start
			// time: 0.8 + 1.6 = 2.4 s for three stars, 1.6 for two and 0.8 for one.
			showtime = 0.8f + 0.8f * 2;

			iTween.ScaleTo(s1.gameObject,iTween.Hash(
				"delay",0.8,
				"time",0.2,
				"x",1,
				"y",1,
				"EaseType","easeOutBack")); 

			iTween.ScaleTo(s2.gameObject,iTween.Hash(
				"delay",0.8*2,
				"time",0.2,
				"x",1,
				"y",1,
				"EaseType","easeOutBack")); 

			iTween.ScaleTo(s3.gameObject,iTween.Hash(
				"delay",0.8*3,
				"time",0.2,
				"x",1,
				"y",1,
				"EaseType","easeOutBack")); 
			// These zero-time MoveTo calls act as delayed callbacks that play each star's chime in
			// step with its scale-in.
			iTween.MoveTo(gameObject,iTween.Hash(
				"delay",0.8,
				"time",0,
				"oncomplete","Play1")); 
			iTween.MoveTo(gameObject,iTween.Hash(
				"delay",0.8*2,
				"time",0,
				"oncomplete","Play2")); 
			iTween.MoveTo(gameObject,iTween.Hash(
				"delay",0.8*3,
				"time",0,
				"oncomplete","Play3")); 
		}
		else if(GameData.gameTime >= GameData.winGilver)
		{
			showtime = 0.8f + 0.8f;
			
			iTween.ScaleTo(s1.gameObject,iTween.Hash(
			"delay",0.8,
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack")); 
		
		iTween.ScaleTo(s2.gameObject,iTween.Hash(
			"delay",0.8*2,
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack")); 
		
		iTween.MoveTo(gameObject,iTween.Hash(
			"delay",0.8,
			"time",0,
			"oncomplete","Play1")); 
		iTween.MoveTo(gameObject,iTween.Hash(
			"delay",0.8*2,
			"time",0,
			"oncomplete","Play2"));
		}

		else if(GameData.gameTime >= GameData.winCopper)
		{
			showtime = 0.8f;
			
			iTween.ScaleTo(s1.gameObject,iTween.Hash(
				"delay",0.8,
				"time",0.2,
				"x",1,
				"y",1,
				"EaseType","easeOutBack")); 
			
			iTween.MoveTo(gameObject,iTween.Hash(
				"delay",0.8,
				"time",0,
				"oncomplete","Play1")); 
		}
		else
		{
			showtime = 0;
		}

		// A ScaleTo with only a delay acts as a timer that calls ShowButton after showtime.
		iTween.ScaleTo(gameObject,iTween.Hash("delay",showtime,
		                                      "oncomplete","ShowButton")); 
		// Saves right away, without waiting for the animation.
		SaveGrade ();
	}

	public void ShowButton()
	{

		iTween.ScaleTo(nextButton.gameObject,iTween.Hash(
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"));

		iTween.ScaleTo(resetButton.gameObject,iTween.Hash(
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"));

		iTween.ScaleTo(backButton.gameObject,iTween.Hash(
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"));

		iTween.ScaleTo(chooseButton.gameObject,iTween.Hash(
			"time",0.2,
			"x",1,
			"y",1,
			"EaseType","easeOutBack"));

		if (GameData.isOnBgm) 
		{
			winSound.volume = GameData.bgmValue;
			winSound.Play();			
		}
	}

	public void OnNextLevel()
	{
		GameData.currentLevel++;

		if(GameData.currentLevel > GameData.totalLevel)
		{
			GameData.LoadChooseLevel();
		}

		// Spawns the loading object and clears the flags before the 1.2 s wait, after which
		// WaitAndLoadLevel loads the scene for the incremented level number.
		GameData.InstantiateLoading ();
		GameData.Reset ();
		StartCoroutine (GameData.WaitAndLoadLevel (1.2f));
	}

	/// <summary>
	/// The three chimes differ only in pitch (1, 1.2 and 1.6), rising with each star; calling Stop
	/// before Play restarts the clip if it is still sounding.
	/// </summary>
	public void Play1()
	{
		if (GameData.isOnSound) 
		{
			starSound.pitch = 1;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}
	public void Play2()
	{
		if (GameData.isOnSound) 
		{
			starSound.pitch = 1.2f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}
	public void Play3()
	{
		if (GameData.isOnSound) 
		{
			starSound.pitch = 1.6f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}
	/// <summary>
	/// Clears the shared static flags, then reloads the current scene.
	/// </summary>
	void OnReset()
	{
		GameData.Reset ();
		Application.LoadLevel (Application.loadedLevelName);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
