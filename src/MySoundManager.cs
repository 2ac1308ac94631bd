/*
 * Singleton wrapper over AudioController. It plays music only when MyGameManager.IsBgmOn is true
 * and effects only when IsSoundOn is true, mapping each BgmType to the clip id "mainmenuBgm" or
 * "gameBgm". StopBgm ignores both flags, so a playing track can be stopped after music has been
 * switched off.
 */
using UnityEngine;

public class MySoundManager
{
	// 1.判断开关
	// 开关Bg
	

	// 2.播放声音的方法
	public enum BgmType
	{
		MainmenuBgm,
		GameBgm,
	}
	private string mainmenuBgmStr = "mainmenuBgm";	
	private string gameBgmStr = "gameBgm";	
	
	public const string winSoundStr = "";
	public const string loseSoundStr = "";
	public const string hitSoundStr = "";
	public const string fanYe = "fanYe";
	private MySoundManager(){}
	private static MySoundManager single = null;
	public static MySoundManager GetInstance()
	{
		if (single == null)
		{    
			single = new MySoundManager();             
		}
		return single;
	}

	public void PlayBgm(BgmType type)
	{
		if (MyGameManager.GetInstance().IsBgmOn)
		{
			switch (type)
			{
				case BgmType.MainmenuBgm:
					AudioController.PlayMusic(mainmenuBgmStr);
					break;
				case BgmType.GameBgm:
					AudioController.PlayMusic(gameBgmStr);
					break;
			}
			
		}
	}
	
	/// <summary>
	/// For the main-menu track, audioTime is passed as the fourth argument to PlayMusic after 1.0
	/// and 0.0. The game track is played with the clip id alone.
	/// </summary>
	public void PlayBgm(BgmType type, float audioTime)
	{
		if (MyGameManager.GetInstance().IsBgmOn)
		{
			switch (type)
			{
			        case BgmType.MainmenuBgm:
			                AudioController.PlayMusic(mainmenuBgmStr, 1.0f, 0.0f, audioTime);
			                break;
			        case BgmType.GameBgm:
			                AudioController.PlayMusic(gameBgmStr);
			                break;
			}
			
		}
	}
	
	public void StopBgm()
	{
		AudioController.StopMusic();
	}
	
	public void PlaySound(string soundId)
	{
		if (MyGameManager.GetInstance().IsSoundOn == true)
		{
			AudioController.Play(soundId);
		}
		
	}
	
	public void PlaySound(string soundId, float dalayTime)
        {
                if (MyGameManager.GetInstance().IsSoundOn == true)
                {
                        // dalayTime is passed as the third argument after a 1.0 value, with 0.0
                        // last.
                        AudioController.Play(soundId, 1.0f, dalayTime, 0.0f);
                }
                
        }
}
