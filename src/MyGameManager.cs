/*
 * Lazily created singleton in plain C# (not a component) that holds the state scene scripts share.
 * This includes win, lose and pause flags, timers, the current level, the preview cars, collected
 * objects and arrow targets. Other scripts read and write its public fields directly.
 * ResetGameData restores the per-run values before a replay. Scene changes can go straight to
 * "City", "Conver", "LevelSelect" or "Help", or through "Loading" with loadingSceneName recording
 * the destination. The instance sits in a static field, so its values persist across scene loads
 * until reset.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class MyGameManager
{
        //常量 所有关卡
        public const string levelStr = "level";
        public const string levelGainStarStr = "levelGainStar";
        /// <summary>
        /// RemoveAdBilling reads and writes this same key text as a literal, so the two must change
        /// together.
        /// </summary>
        public const string removeAdsStr = "removeAdsStr";

	//  是否完全开启
	public bool isFirstComplete = false;
	//游戏胜利标识
	public bool isWin = false;
	//游戏失败的标识
	public bool isLose = false;
	//暂停标识
	public bool isPause = false;
	//当前关卡的星星数
	public int curLevelGainStarNum = 0;
	//用户是否拖动弹窗，如果拖动不再重新设置位置
	public bool touchMove = false;
	//剩余游戏时间
        public int residueGameTime = 0;
        //整个游戏开始的时间
	public int allGameTime = 0;

	//五辆车
	public GameObject[] fiveCars;
        //当前五辆车的index
	public int curFiveCarIndex;
        //     一共多少个关卡
	public int curLevelTotalNum;
	
	public string loadingSceneName = string.Empty;

        public bool isStudy = false;

	private bool _isPc = false;

	/// <summary>
	/// IsComputeTime gates the per-second tick in GameTime, and SliderTouchIsActive is cleared
	/// there when time runs out.
	/// </summary>
	public bool SliderTouchIsActive = true;
	public bool IsBgmOn = true;
	public bool IsSoundOn = true;
	public bool IsComputeTime = true;
	//是否让主角可控制
	public bool isCanControll = true;

	/// <summary>
	/// 1-based: GameTime reads gameTimes[curLevel - 1], and Level stores its tile number here.
	/// </summary>
	public int curLevel = 1;

	public int targetIndex = 1;

	public int targetCount = 1;

	public List<GameObject> collectRubbishes = new List<GameObject>();


	public List<Transform> arrowTargets = new List<Transform>();

	/// <summary>
	/// The private constructor forces every caller through GetInstance.
	/// </summary>
	private MyGameManager()
	{
    
	}
	private static MyGameManager single = null;
	public static MyGameManager GetInstance()
	{
		if (single == null)
		{
			single = new MyGameManager();
		}
		return single;
	}

	public void PressMoreGamesBtn()
	{
	        Debug.Log("PressMoreGamesBtn");
	        MoreGameButton.OpenMoreGames(false, string.Empty);
	        GoogleAnalyticsV4.instance.LogEvent("PressMoresGamesBtn", Application.loadedLevelName, "money", 0);
	}

	public void PressRemoveAdsBtn()
	{
	        Debug.Log("PressRemoveAdsBtn");

	        // The flag is written only when the key is absent, so an existing value is never
	        // overwritten.
	        if(!PlayerPrefs.HasKey(removeAdsStr))
	        {
	                PlayerPrefs.SetInt(removeAdsStr, 1);
	        }
	}

        public void PressFbBtn()
        {
                Debug.Log("PressFbBtn");

                FaceBookButton.OpenFacebook();
        }

	public void PressTtBtn()
	{
	        Debug.Log("PressTtBtn");
	        TwitterButton.OpenTwitter();
	}

	/// <summary>
	/// Only the "facebook.katana" value has an effect outside the method: it opens a share page
	/// through Application.OpenURL. Any other appName returns without doing anything.
	/// </summary>
	private void Shared(string appName)
        {
                string sbjectStr;
                string info = "3D Car Parking Simulator Game"; //分享media

                if (appName == "twi")
                {
                        sbjectStr = "3D Car Parking Simulator Game"; //标题
                        info = "I'm about the play the new free mobile game called 3D Car Parking Simulator. It looks and plays amazing!" + "http://link.example/game";
                }
                else if(appName == "facebook.katana")
                {
                        sbjectStr = "3D Car Parking Simulator Game"; //标题
                        info = "Awesome I am about to play this free game called 3D Car Parking Simulator on my mobile device! It looks and plays amazing! Join me now!" + "http://link.example/game";
                        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://photos.example/shared-photo");
                       
                }
        }

        /// <summary>
        /// Restores only the touch and timer flags, unlike ResetGameData below, which also clears
        /// results, counters and lists.
        /// </summary>
        public void ReSetGameData()
        {
                single.SliderTouchIsActive = true;
                single.IsComputeTime = true;
        }

        public void GotoHelpScene()
        {
                Application.LoadLevel("Help");
        }

        public void GotoLevelSelectScene()
        {
                Application.LoadLevel("LevelSelect");
        }

        public void GotoConverScene()
        {
                Application.LoadLevel("Conver");
        }

        public void GotoGameScene()
        {
                Application.LoadLevel("City");
        }

        public void GotoLoadingScene()
        {
                // Records where the Loading scene should lead before switching to it.
                loadingSceneName = "City";
                Application.LoadLevel("Loading");
        }

        public void GotoLoadingConver()
        {
                loadingSceneName = "Conver";
                Application.LoadLevel("Loading");
        }

         public void GotoLoadingLevelSelect()
        {
                loadingSceneName = "LevelSelect";
                Application.LoadLevel("Loading");
        }

	/// <summary>
	/// 重置游戏数据，主要用于点击重玩时初始化数据重新玩
	/// </summary>
	public void ResetGameData()
	{
	        isLose = false;
	        isPause = false;
	        isWin = false;
	        SliderTouchIsActive = true;
	        curLevelGainStarNum = 0;
	        touchMove = false;
	        single.IsComputeTime = true;
	        // Clearing the lists drops objects kept from the previous run. curLevel, fiveCars and
	        // both time values are left as they are; GameTime.Start rewrites the time values.
	        collectRubbishes.Clear();
	        isFirstComplete = false;
	        isCanControll = true;
	        targetIndex = 1;
	        targetCount = 1;
	        arrowTargets.Clear();
                isStudy = false;
	}

	// =================================
	// Common Method
	// =================================
	public bool isPC
	{
	        get
	        {
	                // The platform is checked on the first read and cached via _checkPlatform,
	                // which is declared below and starts true. Windows and macOS editors, players
	                // and web players count as PC; every other platform gives false.
	                if (_checkPlatform)
	                {
	                        if (Application.platform == RuntimePlatform.WindowsEditor || 
	                                Application.platform == RuntimePlatform.WindowsWebPlayer || 
	                                Application.platform == RuntimePlatform.OSXEditor || 
	                                Application.platform == RuntimePlatform.OSXPlayer ||
	                                Application.platform == RuntimePlatform.WindowsPlayer ||
	                                Application.platform == RuntimePlatform.OSXWebPlayer)
	                        {
	                                _isPc = true;
	                        }
	                        else
	                        {
	                                _isPc = false;
	                        }

	                        _checkPlatform = false;
	                }

	                return _isPc;
	        }
	}

	private bool _checkPlatform = true;
}
