/*
 * Shows level windows as horizontal pages 12.8 units apart and turns them by drag. Awake picks the
 * page that holds the current level and moves the dot marker onto it, Start shifts this transform
 * to that page, and Update reads drags only while no page tween runs. MoveLeft and MoveRight start
 * a relative one-second HOTween and set isMove so input pauses, and MoveComplete clears isMove
 * when the tween ends.
 */
using UnityEngine;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;

public class SelectCars : MonoBehaviour
{
    /// <summary>
    /// Number of level windows, used as the highest page number a drag can reach.
    /// </summary>
    int carsCount;
    Vector3 lastTouchPos;
    bool isDragging;
    public bool isMove;
    int curPage = 1;
    Transform mTransform;
    public GameObject[] levelWindows;
    public static SelectCars instance;
    public GameObject[] dots;
    public GameObject dot;
    void Awake()
    {
        instance = this;
        mTransform = gameObject.transform;
        carsCount = levelWindows.Length;
        // Picks the page that holds the current level, five levels a page, e.g. level 5 gives
        // 5/5 = 1 and level 7 gives 7/5+1 = 2. dots needs an entry for the resulting page.
        if (MyGameManager.GetInstance().curLevel % 5 == 0 && MyGameManager.GetInstance().curLevel >4)
        {
            curPage = MyGameManager.GetInstance().curLevel/5;
        }
        else 
        {
            curPage = MyGameManager.GetInstance().curLevel/5+1;
        }
        dot.transform.position = dots[curPage - 1].transform.position;
        Debug.Log(curPage);
    }
    void Start()
    {
        // Page n sits at x = -12.8*(n-1), so page 3 starts at x = -25.6, matching the distance of
        // one page turn.
        mTransform.position = new Vector3(-12.8f*(curPage-1),-0.79f, 0);
    }
    void Update()
    {
        if (!isMove)
        {
            TouchMove();
        }
    }
    void TouchMove()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
          
            lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
          
        }
        if (isDragging)
        {
            // World-space drag since the press; moving the pointer left by more than 0.5 units
            // gives a positive x and shows the next page.
            Vector3 offset = lastTouchPos- Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (offset.x > 0.5f)
            {
                if (curPage < carsCount)
                {
                    // Clearing isDragging ends the drag so one swipe turns only one page.
                    isDragging = false;
                    MoveLeft();
                }
                
            }
            else if (offset.x < -0.5f)
            {
                if (curPage > 1)
                {
                    isDragging = false;
                    MoveRight();
                }
              
            }
        }
    }
    void MoveComplete()
    {
        isMove = false;
    }
    void MoveLeft()
    {
        MySoundManager.GetInstance().PlaySound("fanYe");
        // The true argument makes the tween relative, so it shifts the current position by -12.8
        // rather than moving to x = -12.8.
        HOTween.To(mTransform, 1f, new TweenParms().Prop("position",new Vector3(-12.8f, 0, 0),true).OnComplete(MoveComplete));
        isMove = true;
        curPage++;
        dot.transform.position = dots[curPage - 1].transform.position;
        Debug.Log("left----" + curPage);
    }
    void MoveRight()
    {
        MySoundManager.GetInstance().PlaySound("fanYe");
        HOTween.To(mTransform, 1f, new TweenParms().Prop("position", new Vector3(12.8f, 0, 0), true).OnComplete(MoveComplete));
        isMove = true;
        curPage--;
        dot.transform.position = dots[curPage - 1].transform.position;
        Debug.Log("right----" + curPage);
    }
}
