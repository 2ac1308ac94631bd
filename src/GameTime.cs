/*
 * Runs the countdown for the current level. Start takes the level's seconds from gameTimes,
 * publishes them as allGameTime, and starts a tick once per second that decrements, mirrors the
 * remainder into residueGameTime and redraws the minutes and seconds. The tick is skipped while
 * IsComputeTime is false or isStudy is true. When time reaches zero with neither a win nor a loss
 * flagged, the tick plays the lose sound, stops music, marks the loss, spawns the UI_Lose prefab
 * and hides the joystick. DecreaseTime is a penalty that removes three seconds at once.
 */
using UnityEngine;

public class GameTime : MonoBehaviour
{
        public tk2dTextMesh timeText_min;

        public tk2dTextMesh timeText_sec;
        
        public GameObject decreaseTimeObj;

        private int gameTime = 200;

        //每关的h时间
        private int[] gameTimes = new int[]{
	        200, 200, 200, 200, 200, 200, 200, 200, 200, 200, 150, 150,
	        150, 150, 150, 150, 150, 150, 150, 150, 150, 150, 150, 150, 
	        150, 150, 150, 150, 150, 150, 60, 75, 70, 60, 75, 80, 60, 60, 65, 
	        60, 80, 80, 80, 75, 80, 60, 75, 65, 80, 75, 75, 75, 80, 65, 80, 75, 55, 
	        65, 80, 50, 65, 65, 65, 70, 70, 70, 65, 75, 70, 70, 75, 60, 70, 70, 65, 
	        70, 75, 70, 75, 70, 75, 75, 75, 75, 75, 65, 75, 75, 75, 75, 
	        100, 100, 135, 160, 135, 115, 125, 145, 150, 120, 100, 100, 100, 125, 88};

	// Use this for initialization
	void Start () 
	{
	        // curLevel is 1-based, so level 1 reads gameTimes[0]. A curLevel of 0, or one past the
	        // end of the table, throws here.
	        gameTime = gameTimes[MyGameManager.GetInstance().curLevel - 1];

	        MyGameManager.GetInstance().allGameTime = gameTime;

	        // "D2" pads to two digits: 200 seconds shows 03 and 20, and 75 shows 01 and 15.
	        timeText_min.text = (gameTime/60).ToString("D2");
                timeText_sec.text = (gameTime % 60).ToString("D2");

                // The first tick fires one second after Start and then repeats every second.
                InvokeRepeating("UpdateTimeText", 1.0f, 1.0f);
	}

        private void UpdateTimeText()
        {
                if(!MyGameManager.GetInstance().IsComputeTime)
                {
                        return;
                }
                
                if(MyGameManager.GetInstance().isStudy)
                {
	                return;
                }

                gameTime--;

                MyGameManager.GetInstance().residueGameTime = gameTime;

	        timeText_min.text = (gameTime/60).ToString("D2");
                timeText_sec.text = (gameTime % 60).ToString("D2");

                // The isLose and isWin checks keep the loss sequence from running again on later
                // ticks, and keep it from running after a win.
                if(gameTime <= 0 && !MyGameManager.GetInstance().isLose && !MyGameManager.GetInstance().isWin)
                {
                        MySoundManager.GetInstance().PlaySound("lose");
                        MySoundManager.GetInstance().StopBgm();
                        MyGameManager.GetInstance().isLose = true;
                        MyGameManager.GetInstance().SliderTouchIsActive = false;
                        Instantiate(Resources.Load("UI_Lose"));
                        UI_Game.instance.ToogleJoystick(false);
                }
        }

        /// <summary>
        /// 减时
        /// </summary>
        public void DecreaseTime()
        {
                // The penalty effect is parented under the UI_Game object and placed at its local
                // origin.
                GameObject decreaseTimeInstance = Instantiate(decreaseTimeObj) as GameObject;
                decreaseTimeInstance.transform.parent = UI_Game.instance.gameObject.transform;
                decreaseTimeInstance.transform.localPosition = Vector3.zero;

                // This path has no zero check, so a loss caused by the penalty is detected on the
                // next UpdateTimeText tick.
                gameTime -= 3;

                MyGameManager.GetInstance().residueGameTime = gameTime;

	        timeText_min.text = (gameTime/60).ToString("D2");
                timeText_sec.text = (gameTime % 60).ToString("D2");
        }
}
