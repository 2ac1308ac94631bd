/*
 * Counts objects tagged Rubbish inside this trigger. Once the count reaches the current level's
 * goal, it shows the win screen half a second later. The goal table is indexed by the 1-based
 * curLevel, and Start also publishes that goal to the manager.
 */
using UnityEngine;

public class RubbishBox : MonoBehaviour
{

    public GameObject winObj;
    //是否显示过胜利界面，防止多次掉用
    bool isShowWin;
    //五星等级进球数量
    int rubbishCount;
    //有10关了不一样
    int[] collectRubbishes = { 1,2,2,3,3,3,4,4,4,4,4,5,5,5,5,5,6,6,6,6,6,6,7,7,7,7,7,7,7,10 };

    // Use this for initialization
    void Start()
    {
        // curLevel 1 reads a goal of 1 and curLevel 30 reads 10; the table has 30 entries, so a
        // later level throws.
        MyGameManager.GetInstance().curLevelTotalNum = collectRubbishes[MyGameManager.GetInstance().curLevel - 1];
    }

    // Update is called once per frame
    void Update()
    {
        if (rubbishCount >= collectRubbishes[MyGameManager.GetInstance().curLevel - 1] && !isShowWin)
        {
            // Set before Invoke so the win is queued only once, even though the count stays at or
            // above the goal in later frames.
            isShowWin = true;
            Invoke("ShowWin", 0.5f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Rubbish")
        {
            rubbishCount += 1;
            Debug.Log(other.name);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Rubbish")
        {
            // Rubbish that leaves the box is taken back off the count, so it no longer counts
            // toward the goal.
            rubbishCount -= 1;
        }

    }
	//胜利之秒显示
    void ShowWin()
    {
				// Checked when the delayed call runs, so a win or loss flagged during the half
				// second skips this.
				if (!MyGameManager.GetInstance ().isWin
						&& !MyGameManager.GetInstance ().isLose) {
						Debug.Log ("win");
						UI_Game.instance.progressBar.gameObject.SetActive (false);
						UI_Game.instance.p_bg.gameObject.SetActive (false);
						UI_Game.instance.p_img.gameObject.SetActive (false);
						MyGameManager.GetInstance ().isWin = true;
						//胜利状态 
						MyGameManager.GetInstance ().SliderTouchIsActive = false;
						MyGameManager.GetInstance ().IsComputeTime = false;
						MySoundManager.GetInstance ().StopBgm ();
						Instantiate (winObj);
						MySoundManager .GetInstance ().PlaySound ("win");
						
				}
    }
}
