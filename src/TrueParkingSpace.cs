/*
 * Grades how squarely the player's car stops in a target space, once MyGameManager's targetIndex
 * reaches targetCount. Each frame it toggles the distance hint. While both StopCube timers exceed
 * 0.2 and the space sits within 0.4 units of the car's centre line, it turns the yaw difference to
 * cube2's hit object into a star count and a fill target for progressBar02. When the bar settles
 * on that target with the yaw still within 20 degrees, it zeroes wfr and wfl torque, removes
 * control and invokes ShowWin 0.6 seconds later.
 */
using UnityEngine;
using Holoville.HOTween;

public class TrueParkingSpace : MonoBehaviour {

    /// <summary>
    /// Both cubes' time values must exceed 0.2 before grading starts, and cube2.hitObject supplies
    /// the heading the space is compared against, so it must be set by then.
    /// </summary>
    public StopCube cube1;
    public StopCube cube2;

    public bool isShowCube;

    public GameObject winObj;

    public float workLength=10;
    Transform mTransform;

    UnloadControl uc;

    public GameObject[] objs;

    void Awake()
    {
        mTransform = gameObject.transform;
        mTransform.localScale = Vector3.zero;
    }
	// Use this for initialization
	void Start () {

        // Only the renderers are turned off, so the cubes keep working while invisible.
        if (!isShowCube)
        {
            cube2.GetComponent<Renderer>().enabled = false;
            cube1.GetComponent<Renderer>().enabled = false;
        }

        transform.position = new Vector3(transform.position.x, -0.1f, transform.position.z);
        if (GameObject.Find("heavyTruck_0313"))
        {
            GameObject.Find("heavyTruck_0313").transform.localScale = new Vector3(1.1f, 0.85f, 1.1f);
        }
        uc = UI_Game.instance.carTarget.gameObject.GetComponent<UnloadControl>();

        // Places the cubes 3.2 local units either side of the space along its z axis, overriding
        // their scene positions.
        cube1.transform.localPosition = new Vector3(cube1.transform.localPosition.x, cube1.transform.localPosition.y, 3.2f);
        cube2.transform.localPosition = new Vector3(cube2.transform.localPosition.x, cube2.transform.localPosition.y, -3.2f);
	}

    /// <summary>
    /// Set once the win is scheduled, so the Invoke fires a single time even though the alignment
    /// test keeps passing on later frames.
    /// </summary>
    bool isShowWin;
	// Update is called once per frame
	void Update () {
        if (MyGameManager.GetInstance().targetIndex < MyGameManager.GetInstance().targetCount)
        {
            return;
        }
	
        ShowP_bg();

        // InverseTransformPoint gives the space's position in the car's local frame, so x is its
        // sideways offset from the car. More than 0.4 either way falls to the else branch, which
        // drains the bar.
        if (cube1.time > 0.2f && cube2.time>0.2f && Mathf.Abs(UI_Game.instance.carTarget.transform.InverseTransformPoint(mTransform.position).x) <= 0.4f)
        {
                if (!MyGameManager.GetInstance().isWin)
                {
                    UI_Game.instance.progressBar02.gameObject.SetActive(true);
                }
                // Both eulerAngles.y values lie in 0 to 360, so a near match shows up as an angle
                // close to either 0 or 360.
                float angle = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
                float offset1 = Mathf.Abs(angle - 20);
                float offset2 = Mathf.Abs(angle - 340);
                float offsetXin = 0;

                // offset1 >= offset2 exactly when angle is at least 180, the midpoint of 20 and
                // 340, so this branch takes the upper half and the else branch the lower. For
                // example, angle 350 gives offset1 330 and offset2 10 and lands here.
                if (offset1 >= offset2)
                {
                    // Within 5 degrees of square gives 3 stars and 0.3, within 12 gives 2 and 0.2,
                    // and within 20 gives 1 and 0.1. Outside these bands offsetXin stays 0 and the
                    // star count keeps whatever an earlier frame set.
                    if ((angle >= 0 && angle < 5) || (angle > 355 && angle <= 360))
                    {
                        offsetXin = 0.3f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 3;
                    }
                    else if ((angle >= 5 && angle < 12) || (angle > 348 && angle <= 355))
                    {
                        offsetXin = 0.2f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 2;
                    }
                    else if ((angle >= 12 && angle < 20) || (angle > 340 && angle <= 348))
                    {
                        offsetXin = 0.1f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 1;
                    }

                    float endValue;

                    if (angle > 340)
                    {
                        endValue = 1;
                    }
                    else
                    {
                        // Maps 180..340 onto 0..1. For example, angle 250 gives 70/160 = 0.4375
                        // and a bar target of 0.4375 - 0.3 + 0 = 0.1375.
                        endValue = (angle - 180) / 160;
                    }
                    // The bar moves at most 0.6 per second, so filling to 1.0 from empty takes
                    // about 1.7 seconds of holding position. The target for angle 350 is 1 - 0.3 +
                    // 0.2 = 0.9.
                    UI_Game.instance.progressBar02.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar02.fillAmount, (endValue - 0.3f + offsetXin), Time.deltaTime * 0.6f);

                    if (Mathf.Abs(UI_Game.instance.progressBar02.fillAmount - (endValue - 0.3f + offsetXin)) <= 0.01f)
                    {
                        float checkAngle = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
                        // Wide angles still give the bar a low target, so the yaw is rechecked
                        // here. Angle 250 settles the bar at 0.1375 but never triggers the win.
                        if (checkAngle < 20 || checkAngle > 340)
                        {
                            if (!isShowWin)
                            {
                                isShowWin = true;
                                UI_Game.instance.carTarget.wfr.motorTorque = 0;
                                UI_Game.instance.carTarget.wfl.motorTorque = 0;
                                MyGameManager.GetInstance().isCanControll = false;
                                Invoke("ShowWin", 0.6f);
                            }

                        }
                    }
                }
                else
                {
                    //right
                    if ((angle >= 0 && angle < 5) || (angle > 355 && angle <= 360))
                    {
                        offsetXin = 0.3f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 3;
                    }
                    else if ((angle >= 5 && angle < 12) || (angle > 348 && angle <= 355))
                    {
                        offsetXin = 0.2f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 2;
                    }
                    else if ((angle >= 12 && angle < 20) || (angle > 340 && angle <= 348))
                    {
                        offsetXin = 0.1f;
                        MyGameManager.GetInstance().curLevelGainStarNum = 1;
                    }
                    float endValue;
                    // Mirror of the upper branch. Angle 3 gives endValue 1, offsetXin 0.3 and a
                    // target of 1.0. Angle 100 gives (180 - 100)/160 = 0.5, a target of 0.2 and no
                    // star change.
                    if (angle < 20)
                    {
                        endValue = 1;
                    }
                    else
                    {
                        endValue = (180 - angle) / 160;
                    }
                    UI_Game.instance.progressBar02.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar02.fillAmount, (endValue - 0.3f + offsetXin), Time.deltaTime * 0.6f);
                    if (Mathf.Abs(UI_Game.instance.progressBar02.fillAmount - (endValue - 0.3f + offsetXin)) <= 0.01f)
                    {
                        float checkAngle = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
                        if (checkAngle < 20 || checkAngle > 340)
                        {
                            if (!isShowWin)
                            {
                                isShowWin = true;
                                UI_Game.instance.carTarget.wfr.motorTorque = 0;
                                UI_Game.instance.carTarget.wfl.motorTorque = 0;
                                MyGameManager.GetInstance().isCanControll = false;
                                Invoke("ShowWin", 0.6f);
                            }

                        }
                    }
                }
        }
        else
        {
            // Losing alignment drains the bar at 1 per second, faster than it fills, and hides it
            // once it drops below 0.1.
            UI_Game.instance.progressBar02.fillAmount = Mathf.MoveTowards(UI_Game.instance.progressBar02.fillAmount, 0, Time.deltaTime * 1.0f);
            if (UI_Game.instance.progressBar02.fillAmount < 0.1f)
            {
                UI_Game.instance.progressBar02.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// The objs shrink and the SweepCar hand-off happen on every call. The win flags and hiding of
    /// the second bar set apply only if the game is neither won nor lost yet.
    /// </summary>
    void ShowWin()
    {
        for (int i = 0; i < 2; i++)
        {
            // Assumes objs holds at least two entries.
            objs[i].transform.localScale = Vector3.zero;
        }



        // World x difference between the space and the car, passed with workLength to the car's
        // SweepCar component.
        float xOffset = transform.position.x - UI_Game.instance.carTarget.gameObject.transform.position.x;
        UI_Game.instance.carTarget.gameObject.GetComponent<SweepCar>().Test01(transform, workLength, xOffset);

        Arrow.instanse.target = null;
        if (!MyGameManager.GetInstance().isWin && !MyGameManager.GetInstance().isLose)
        {
            Debug.Log("win");
            UI_Game.instance.progressBar02.gameObject.SetActive(false);
            UI_Game.instance.p_bg02.gameObject.SetActive(false);
            UI_Game.instance.p_img02.gameObject.SetActive(false);

            MyGameManager.GetInstance().isWin = true;
            MyGameManager.GetInstance().SliderTouchIsActive = false;
            MyGameManager.GetInstance().IsComputeTime = false;
        }
    }
    void ShowWin02()
    {
        MySoundManager.GetInstance().StopBgm();
        Instantiate(winObj);
        MySoundManager.GetInstance().PlaySound("win");
    }

    /// <summary>
    /// Shows the second hint background and image while the car is within 10 world units of the
    /// space and hides them otherwise. Once isWin is set it no longer touches them.
    /// </summary>
    void ShowP_bg()
    {
        if (!MyGameManager.GetInstance().isWin)
        {
            if (Vector3.Distance(mTransform.position, UI_Game.instance.carTarget.gameObject.transform.position) <= 10)
            {
                UI_Game.instance.p_bg02.gameObject.SetActive(true);
                UI_Game.instance.p_img02.gameObject.SetActive(true);
            }
            else
            {
                UI_Game.instance.p_bg02.gameObject.SetActive(false);
                UI_Game.instance.p_img02.gameObject.SetActive(false);
            }
        }
    }
}
