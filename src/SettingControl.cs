/*
 * Settings screen for sound effects and background music. Each on/off button pair is wired up in
 * OnEnable, and its handler flips the flag in GameData, shows the matching icon, applies the music
 * state to the main camera's AudioSource, and writes the level to PlayerPrefs. Start syncs both
 * indicators with GameData, and the Android back key returns to the start screen.
 */
using UnityEngine;
public class SettingControl : MonoBehaviour
{
	//the components for setting the sound
	public tk2dUIItem soundOn;
	public tk2dUIItem soundOff;
	//the components for setting the bgm
	public tk2dUIItem BgmOn;
	public tk2dUIItem BgmOff;
	
	private Vector2 begin;
	public tk2dUIItem b_Goback;
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so enabling the screen again does not
	/// attach them twice.
	/// </summary>
	void OnEnable()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
		soundOn.OnClick += SetSoundState;
		soundOff.OnClick += SetSoundState;
		BgmOn.OnClick += SetBGMState;
		BgmOff.OnClick += SetBGMState;
	}
	
	void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
		soundOn.OnClick -= SetSoundState;
		soundOff.OnClick -= SetSoundState;
		BgmOn.OnClick -= SetBGMState;
		BgmOff.OnClick -= SetBGMState;
	}
	// Use this for initialization
	void Start () 
	{
		SetPointer(true);
		SetPointer(false);
		// Music volume is reset to full each time this screen starts, then applied to the camera's
		// audio.
		GameData.bgmValue=1;
		Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
		Camera.main.GetComponent<AudioSource>().volume=GameData.bgmValue;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// On Android the Escape key is the system back button.
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				GameData.LoadStartSurface();
			}
		}
	}
	
	void OnGUI()
	{
	}
	
	//音与乐的开关状态，isSound表示音乐的类型（Sound ，Bgm）
	void SetPointer(bool isSound) 
	{
		// The visible icon is chosen by scale: 1 shows it and 0 hides it. For music, the camera's
		// AudioSource mute and volume are updated here as well.
		if(isSound)
		{
			if(GameData.isOnSound)
			{
				soundOn.transform.localScale=new Vector3(1,1,1);
				soundOff.transform.localScale=new Vector3(0,0,0);
			}
			else
			{
				soundOn.transform.localScale=new Vector3(0,0,0);
				soundOff.transform.localScale=new Vector3(1,1,1);
			}
		}
		else
		{
			if(GameData.isOnBgm)
			{
				BgmOn.transform.localScale=new Vector3(1,1,1);
				BgmOff.transform.localScale=new Vector3(0,0,0);
			}
			else
			{
				BgmOn.transform.localScale=new Vector3(0,0,0);
				BgmOff.transform.localScale=new Vector3(1,1,1);
			}
			Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
			Camera.main.GetComponent<AudioSource>().volume=GameData.bgmValue;
		}
	}
	
	void IncreaseSound()
	{
		// Raising the level of a muted channel first turns that channel on.
		if(!GameData.isOnSound)
		{
			SetSoundState();
		}
		
		// The 0.801 bound allows steps of 0.2 up to 1.0. The small margin absorbs float rounding,
		// so a value of 0.8 still steps up to 1.0.
		if(GameData.soundValue<0.801)
		{
			GameData.soundValue+=0.2f;
			SetPointer(true);
			SaveSoundSetting();
		}
	}
	void DecreaseSound()
	{
		if(!GameData.isOnSound)
		{
			SetSoundState();
		}
		
		// Lowering stops once the level is no longer above 0.4, so the quietest reachable setting
		// is about 0.4.
		if(GameData.soundValue > 0.4)
		{
			GameData.soundValue-=0.2f;
			SetPointer(true);
			SaveSoundSetting();
		}
	}
	void IncreaseBGM()
	{
		if(!GameData.isOnBgm)
		{
			SetBGMState();
		}
		
		if(GameData.bgmValue < 0.801)
		{
			GameData.bgmValue+=0.2f;
			SetPointer(false);
			Camera.main.GetComponent<AudioSource>().volume=GameData.bgmValue;
			SaveBgmSetting();
		}
	}
	void DecreaseBGM()
	{
		if(!GameData.isOnBgm)
		{
			SetBGMState();
		}
		
		if(GameData.bgmValue > 0.4)
		{
			GameData.bgmValue-=0.2f;
			SetPointer(false);
			Camera.main.GetComponent<AudioSource>().volume=GameData.bgmValue;
			SaveBgmSetting();
		}
	}
	void SaveBgmSetting()
	{
		if(GameData.isOnBgm)
		{
			// The saved number also carries the on/off state, because 1 is added when the channel
			// is on. Music on at 0.6 is stored as 1.6, and music off at 0.6 is stored as 0.6.
			PlayerPrefs.SetFloat("BgmValue",GameData.bgmValue+1);
		}else
		{
			PlayerPrefs.SetFloat("BgmValue",GameData.bgmValue);
		}
		
	}
	void SaveSoundSetting()
	{
		if(GameData.isOnSound)
		{
			PlayerPrefs.SetFloat("SoundValue",GameData.soundValue+1);
		}else
		{
			PlayerPrefs.SetFloat("SoundValue",GameData.soundValue);
		}
	}
	void SetSoundState()
	{
		// Sound state goes through GameData.SetSound, while music sets GameData.isOnBgm directly
		// and mutes the camera's audio.
		GameData.SetSound(!GameData.isOnSound);
		SetPointer(true);
		SaveSoundSetting();
	}
	/// <summary>
	/// The On and Off variants set a fixed state instead of toggling, then refresh and save in the
	/// same way.
	/// </summary>
	void SetSoundStateOn()
	{
		GameData.SetSound(true);
		SetPointer(true);
		SaveSoundSetting();
	}
	void SetSoundStateOff()
	{
		GameData.SetSound(false);
		SetPointer(true);
		SaveSoundSetting();
	}
	void SetBGMState()
	{
		GameData.isOnBgm=!GameData.isOnBgm;
		Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
		SetPointer(false);
		SaveBgmSetting();
	}
	void SetBGMStateOn()
	{
		GameData.isOnBgm=true;
		Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
		SetPointer(false);
		SaveBgmSetting();
	}
	void SetBGMStateOff()
	{
		GameData.isOnBgm=false;
		Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
		SetPointer(false);
		SaveBgmSetting();
	}
}
