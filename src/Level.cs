/*
 * Level-select tile. Awake parses the tile's level number from the end of its object name. Start
 * shows the stars earned and the lock state from PlayerPrefs. OnEnable subscribes the click only
 * when the level is unlocked. A click stores curLevel in MyGameManager, shows the "notTouch"
 * object, sets SelectCars.instance.isMove, and then either loads at once or runs the FadeOut,
 * FadeIn, FadeInComplete chain before loading. The fades rely on MyGameManager.fiveCars and
 * curFiveCarIndex, which Select.InitFiveCars fills.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
        //判断该关卡是否解锁
        public tk2dTextMesh levelIndexText;
        
        private string gameObjectNameStr;

        private int levelIndex = 0;
        
        public GameObject[] stars;

        public GameObject lockSp;
        
        private tk2dUIItem item;

        //是否有按钮事件
        private bool isHaveBtnEvent = false;

	// Use this for initialization
	void Awake () 
	{
	        gameObjectNameStr = gameObject.name;

	        // A seven-character name uses its last two characters and an eight-character name its
	        // last three, so names ending in 05 or 105 give 5 or 105. Any other length leaves
	        // levelIndex at 0, and non-digit endings throw.
	        if(gameObjectNameStr.Length == 7)
	        {
	                levelIndex = int.Parse(gameObjectNameStr.Substring(gameObjectNameStr.Length - 2));
	        }
	        else if(gameObjectNameStr.Length == 8)
	        {
	               levelIndex = int.Parse(gameObjectNameStr.Substring(gameObjectNameStr.Length - 3));
	        }

	        levelIndexText.text = levelIndex.ToString();

	        // Awake runs before OnEnable on the same object, so item and levelIndex are ready when
	        // OnEnable subscribes.
	        item = gameObject.GetComponent<tk2dUIItem>();
	}

        // Use this for initialization
	void Start () 
	{
	        //显示每关获得的星星数
	        ShowGainStar();
	        //显示锁的物体
	        ShowLockSp();
        }
	
	// Update is called once per frame
	void Update () 
	{
	        
	}

        private void ShowGainStar()
        {
                // The saved star count defaults to 0, which hides all three stars.
                int gainStarNum = PlayerPrefs.GetInt("levelGainStar" + levelIndex, 0);

                // Stars are hidden by zero scale rather than by deactivation. Values other than 0
                // to 3 match no case and leave all three stars visible.
                switch(gainStarNum)
	        {
	        case 0:
		        stars[0].transform.localScale = Vector3.zero;
                        stars[1].transform.localScale = Vector3.zero;
                        stars[2].transform.localScale = Vector3.zero;

		        break;
	        case 1:

	                stars[1].transform.localScale = Vector3.zero;
                        stars[2].transform.localScale = Vector3.zero;

	                break;
	        case 2:
	                stars[2].transform.localScale = Vector3.zero;

	                break;
	        case 3:

	                break;
	        }
        }

        /// <summary>
        /// 显示锁的物体
        /// </summary>
        private void ShowLockSp()
        {
                // Level 1 is never locked. Other tiles unlock when the saved "level" value is at
                // least their index; for example, a saved 3 shows tiles 1 to 3 open and tile 4
                // locked.
                if(levelIndex == 1)
                {
                        lockSp.transform.localScale = Vector3.zero;
                }
                else
                {
	                int currentLevel = PlayerPrefs.GetInt("level", 0);

	                if(currentLevel >= levelIndex)
	                {
	                        lockSp.transform.localScale = Vector3.zero;
	                }
	                else
	                {
	                        lockSp.transform.localScale = Vector3.one;
	                }
                }
        }

        private void PressLevelBtn()
        {
                // Turning the item off stops a second click during the fade chain.
                item.enabled = false;

                MyGameManager.GetInstance().curLevel = levelIndex;
                // Restores the object tagged "notTouch" to full size.
                GameObject.FindGameObjectWithTag("notTouch").transform.localScale = Vector3.one;
                SelectCars.instance.isMove = true;

                // Levels 1 to 5 each have their own preview car. If the chosen car is not the one
                // shown, it fades out, the new one fades in, and then FadeInComplete loads. "fiveCar" is saved
                // so the next Select start shows this car.
                if(levelIndex <= 5 && MyGameManager.GetInstance().curFiveCarIndex != MyGameManager.GetInstance().curLevel)
                {
                        FadeOut();
                        PlayerPrefs.SetInt("fiveCar", MyGameManager.GetInstance().curLevel);
                }
                else
                {
                        MyGameManager.GetInstance().GotoLoadingScene();
                }
        }

        /// <summary>
        /// FadeInComplete runs when FadeIn completes.
        /// </summary>
        private void FadeInComplete()
        {
                MyGameManager.GetInstance().GotoLoadingScene();
        }

        private void FadeIn()
        {
                // Fades the newly chosen car (fiveCars[curLevel - 1]) to opaque white over one
                // second. When it finishes, FadeInComplete loads the level.
                Holoville.HOTween.HOTween.To(MyGameManager.GetInstance().fiveCars[MyGameManager.GetInstance().curLevel - 1].GetComponent<tk2dSprite>(), 1.0f,
                        new Holoville.HOTween.TweenParms().
                        Prop("color", Color.white).
                        OnComplete(FadeInComplete));
        }

        private void FadeOut()
        {
                // Fades the car currently shown to transparent over one second, then starts
                // FadeIn.
                Holoville.HOTween.HOTween.To(MyGameManager.GetInstance().fiveCars[MyGameManager.GetInstance().curFiveCarIndex - 1].GetComponent<tk2dSprite>(), 1.0f,
                new Holoville.HOTween.TweenParms().
                Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.0f)).
                OnComplete(FadeIn));
        
        }

        /// <summary>
        /// This repeats the unlock rule so that locked tiles get no click handler. The check reads
        /// PlayerPrefs on every enable, so a tile unlocked since the last enable subscribes the
        /// next time.
        /// </summary>
        private void OnEnable()
        {
                if(levelIndex == 1)
                {
                        item.OnClick += PressLevelBtn;
                        isHaveBtnEvent = true;
                }
                else
                {
	                int currentLevel = PlayerPrefs.GetInt("level", 0);

	                if(currentLevel >= levelIndex)
	                {
	                        item.OnClick += PressLevelBtn;
	                        isHaveBtnEvent = true;
	                }
                }
        }

        private void OnDisable()
        {
                // isHaveBtnEvent records the subscription, so only a handler that was added is
                // removed.
                if(isHaveBtnEvent)
                {
                        item.OnClick -= PressLevelBtn;
                }
        }
}
