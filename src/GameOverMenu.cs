/*
 * Shows the game-over panel when GameData reports game over or the countdown reaches zero. It
 * scales the panel in, pauses the game and offers retry, level-choice and start-screen buttons.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {

	public tk2dUIItem chooseButton;

	public tk2dUIItem retryButton;

	public tk2dUIItem backButton;

	public tk2dSprite textSprit;

	public AudioSource gameOverSound;

	public bool isOn;

	void OnEnable()
	{
		backButton.OnClick += GameData.LoadStartSurface;
		chooseButton.OnClick += GameData.LoadChooseLevel;
	}
	void OnDisable()
	{
		backButton.OnClick -= GameData.LoadStartSurface;
		chooseButton.OnClick -= GameData.LoadChooseLevel;
	}
	void Start () 
	{
		// Starts at zero scale, so the panel stays invisible until Show grows it.
		transform.localScale = new Vector3 (0, 0, 1);
		retryButton.OnClick += OnReSet;
	}

	void OnReSet()
	{
		// Clears the flags before reloading the current scene, because static fields survive a
		// scene load.
		GameData.Reset ();
		Application.LoadLevel (Application.loadedLevelName);
	}

	// Update is called once per frame
	void Update () 
	{
		// isOn latches, so Show and the sound run only once. The time-out branch also sets
		// isGameOver, so other scripts see the same ending.
		if (GameData.isGameOver && !isOn) 
		{
			Show ();
			isOn = true;
			if (GameData.isOnBgm) 
			{
				// The MoveTo is used only for its 0.5 s duration, calling PlayGameOverSound when
				// it completes.
				iTween.MoveTo(gameObject,iTween.Hash("name","playGameOverSound","time",0.5,
											 "oncomplete","PlayGameOverSound")); 
			}
		}

		if (GameData.gameTime <= 0 && !isOn) 
		{
			Show ();
			isOn = true;
			GameData.isGameOver = true;

			if (GameData.isOnBgm) 
			{
				iTween.MoveTo(gameObject,iTween.Hash("name","playGameOverSound","time",0.5,
											 "oncomplete","PlayGameOverSound")); 
			}
		}
	}

	public void PlayGameOverSound()
	{
		gameOverSound.volume = GameData.bgmValue;
		gameOverSound.loop = false;
		gameOverSound.Play ();
	}

	public void Show()
	{
		transform.localScale = new Vector3 (0, 0, 1);

		GameData.isStop = true;

		iTween.ScaleTo(gameObject,iTween.Hash("name","gameovermenu","time",0.5,"x",1,"y",1,
											 "EaseType","easeOutBack")); 
	}

	public void Hide()
	{
		iTween.StopByName ("gameovermenu");
		transform.localScale = new Vector3 (0, 0, 1);
		GameData.isStop = false;
	}
}
