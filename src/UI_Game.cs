/*
 * Runs the in-flight HUD and turns its inputs into helicopter motion. Awake registers the
 * singleton, instantiates the current level prefab from Resources, finds the helicopter by its
 * Plane tag and wires the gas and brake buttons. Start hides both progress-bar sets and aligns
 * viewIndex with the active camera. Buttons and the drag knob only set isUpOrDownHeld and the sign
 * of helicopter.UpSpeed. Controller, run every Update, turns these into rotor spin and vertical
 * velocity. Other scripts reach carTarget and the second bar set through instance.
 */
using System.Linq.Expressions;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine.UI;

//ui中心
public class UI_Game : MonoBehaviour {

    public MyGameManager gamManager;
    /// <summary>
    /// Read by other scripts through instance and not assigned in this class.
    /// </summary>
    [HideInInspector]
    public Car carTarget;
    //container
    public Image progressBar;
    public Image p_img;
    public Image p_bg;
    public Image progressBar02;
    public Image p_img02;
    public Image p_bg02;

    /// <summary>
    /// Set in Awake, so the last UI_Game to wake owns it.
    /// </summary>
    public static UI_Game instance;

    public GameObject ui_pause;

    public tk2dButton gasButton;
    public tk2dButton breakeButton;

    bool isMotoSoundPlaying;

    public SmoothFollow sf;

    public GameTime gameTime;

    public tk2dSprite changeViewSp;

    public GameObject joystick;

    public tk2dSprite mask;

    int viewIndex = 1;

    float lastCarAngle_y;

    [HideInInspector]
    public string oldCameraName;

    bool isFireChange;

    private GameObject rubbishBox;

    public Helicopter helicopter;

    /// <summary>
    /// The single up/down intent shared by the buttons and the drag knob, read by Controller every
    /// frame.
    /// </summary>
    bool isUpOrDownHeld;

    /// <summary>
    /// Total hold time, counted only on level 1 for the tutorial step.
    /// </summary>
    float pressUpAndDownTime;
    public bool isShowStudy;
    public tk2dUIItem upAndDownBtn;
    public tk2dSprite upAndDownBtnPoint;
    Vector3 upAndDownBtnPos;

    bool isPressUpAndDownBtn;

    bool isFirstPressUpAndDownBtn;

    float offsetY;
    public GameObject joyStick;

    void Awake()
    {
        if (TimeManager.scale != 1)
        {
            TimeManager.scale = 1;
        }

        // Set before the level is instantiated, so scripts in the level prefab can already use
        // UI_Game.instance in their own Awake.
        instance = this;
        Instantiate(Resources.Load("Level/Level" + MyGameManager.GetInstance().curLevel));
        // The tag lookup follows the instantiation so a helicopter inside the level prefab can be
        // found. With no Plane-tagged object this line throws.
        helicopter = GameObject.FindGameObjectWithTag("Plane").GetComponent<Helicopter>();

        gasButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);

        gasButton.ButtonDownEvent += OnGasBtnDown02;
        gasButton.ButtonUpEvent += OnGasBtnUp02;
        breakeButton.ButtonDownEvent += OnBreakBtnDown02;
        breakeButton.ButtonUpEvent += OnBreakBtnUp02;

        if (PlayerPrefs.HasKey("showAd"))
        {
        }
        GoogleAnalyticsV4.instance.LogEvent("Level",MyGameManager.GetInstance().curLevel.ToString(),"--",0);

        // An exception from the ad call is caught and only logged, so it does not escape Awake.
        try
        {
            Debug.Log("ShowInterstisialAdmob");
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
            
        }
        catch (System.Exception e)
        {
            Debug.Log("ShowInterstisialAdmob Error");
        }
    }

    void Start()
    {
        // The root moves up 200 and the Camera child is then moved down 200 in world space, so the
        // camera ends where it started while the rest under the root shifts.
        transform.position = new Vector3(transform.position.x, transform.position.y + 200, transform.position.z);
        gamManager = MyGameManager.GetInstance();

        Transform camera = transform.FindChild("Camera").transform;
        camera.position = new Vector3(camera.position.x, camera.position.y - 200, camera.position.z);
        progressBar.gameObject.SetActive(false);
        p_img.gameObject.SetActive(false);
        p_bg.gameObject.SetActive(false);

        progressBar02.gameObject.SetActive(false);
        p_img02.gameObject.SetActive(false);
        p_bg02.gameObject.SetActive(false);

        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.GameBgm);

        rubbishBox = GameObject.FindGameObjectWithTag("RubbishBox");

        // Maps the camera in use to viewIndex so the next PressChangeViewBtn advances from it:
        // Camera1 is 3, Camera2 is 1 and Camera3 is 2. Any other name keeps the default 1.
        oldCameraName = sf.cameraName;
        if (oldCameraName == "Camera1")
        {
            viewIndex = 3;
        }
        else if(oldCameraName == "Camera2")
        {
            viewIndex = 1;
        }
        else if (oldCameraName == "Camera3")
        {
            viewIndex = 2;
        }

        // World position cached once. Drag offsets are measured from it, so moving the button
        // later would skew them.
        upAndDownBtnPos = upAndDownBtn.transform.position;
    }

    void Update()
    {
        Controller();

        //当游戏暂停时将Joystick失活
        if (Time.timeScale == 0)
        {
            ToogleJoystick(false);
        }
        else
        {
            ToogleJoystick(true);
        }
    }

    void PressTierodBtn(tk2dUIToggleButton obj)
    {
        MySoundManager.GetInstance().PlaySound("huanDang");
    }

    void PressPauseBtn()
    {
        MyGameManager.GetInstance().SliderTouchIsActive = false;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        Instantiate(ui_pause);

        // Update reapplies the joystick state from timeScale each frame, so this hide lasts only
        // if timeScale is 0 by then.
        ToogleJoystick(false);

    }

    #region 控制
    
    void OnGasBtnDown02(tk2dButton source)
    {
        if (!MyGameManager.GetInstance().isCanControll)
        {
            return;
        }
        Debug.Log("Gas Down");
        isUpOrDownHeld = true;
        // Direction lives in UpSpeed's sign, and Mathf.Abs or its negation flips it without
        // changing the magnitude.
        helicopter.UpSpeed = Mathf.Abs(helicopter.UpSpeed);
    }
    void OnGasBtnUp02(tk2dButton source)
    {
        Debug.Log("OnGasUp");

        isUpOrDownHeld = false;

    }
    void OnBackBtnDown02(tk2dButton source)
    {
        Debug.Log("Gas Down");
        isUpOrDownHeld = true;
        helicopter.UpSpeed = -Mathf.Abs(helicopter.UpSpeed);
    }
    void OnBackBtnUp02(tk2dButton source)
    {
        Debug.Log("OnBackBtnUp02");

        isUpOrDownHeld = false;
    }
    void OnBreakBtnDown02(tk2dButton source)
    {
        Debug.Log("OnBreakDown");
        // Only makes a flying helicopter descend; on the ground it does nothing.
        if (helicopter.status == Helicopter.Status.Fly)
        {
            isUpOrDownHeld = true;
            helicopter.UpSpeed = -Mathf.Abs(helicopter.UpSpeed);
        }
    }
    void OnBreakBtnUp02(tk2dButton source)
    {
        Debug.Log("OnBreakUp");
        isUpOrDownHeld = false;
    }


    void OnTouchDown()
    {
        MyGameManager.GetInstance().touchMove = true;
    }
    void OnTouchUp()
    {
        MyGameManager.GetInstance().touchMove = false;
    }

    #endregion

    void PressChangeViewBtn()
    {
        if (!MyGameManager.GetInstance().isCanControll)
        {
            return;
        }
        
        // Cycles 1 to 2 to 3 and back to 1, and only Camera3 shows the helicopter's arrow mesh.
        if (viewIndex == 1)
        {
            viewIndex = 2;
            sf.ChangeCameraByName("Camera3");
            oldCameraName = sf.cameraName;
            instance.helicopter.arrow.GetComponentInChildren<MeshRenderer>().enabled = true;
        }
        else if (viewIndex == 2)
        {
            viewIndex = 3;
            sf.ChangeCameraByName("Camera1");
            oldCameraName = sf.cameraName;
            instance.helicopter.arrow.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
        else if (viewIndex == 3)
        {
            viewIndex = 1;
            sf.ChangeCameraByName("Camera2");
            oldCameraName = sf.cameraName;
            instance.helicopter.arrow.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
    }

    void Controller()
    {
        if (isUpOrDownHeld)
        {
            // The rotor spins up at 0.3 per second while held, so from rest it takes
            // maxAirscrewSpeed / 0.3 seconds before any lift is applied.
            helicopter.airscrewSpeed += Time.deltaTime * 0.3f;
            if (MyGameManager.GetInstance().curLevel == 1 && !isShowStudy)
            {
                // Hold time adds up across presses. After 5 seconds in total, the second tutorial
                // prompt is cancelled and the current one is shown once, because isShowStudy then
                // blocks this path.
                pressUpAndDownTime += Time.deltaTime;
                if (pressUpAndDownTime >= 5)
                {
                    Study.instance.CancelShowSecondStudy();
                    isShowStudy = true;
                    Study.instance.ShowCurrentStudy();
                }
            }
            if (helicopter.airscrewSpeed >= helicopter.maxAirscrewSpeed)
            {
                helicopter.airscrewSpeed = helicopter.maxAirscrewSpeed;
                // Take-off happens only at full rotor speed; below that, holding just winds up the
                // rotor.
                if (helicopter.status == Helicopter.Status.Land)
                {
                    helicopter.status = Helicopter.Status.Fly;
                }
                // Lerp by Time.deltaTime closes that fraction of the gap each frame, about 1.7
                // percent at 60 fps, so vertical speed eases toward UpSpeed while x and z are
                // kept.
                if (helicopter.mTransform.position.y < helicopter.maxHigh_y)
                {
                    //加速飞行
                    helicopter.mRigidbody.velocity = Vector3.Lerp(helicopter.mRigidbody.velocity, new Vector3(helicopter.mRigidbody.velocity.x, helicopter.UpSpeed, helicopter.mRigidbody.velocity.z), Time.deltaTime);
                }
                else
                {
                    //限制飞行速度
                    if (helicopter.UpSpeed > 0)
                    {
                        // At or above maxHigh_y climbing is eased to zero, but a negative UpSpeed
                        // still lets the helicopter descend.
                        helicopter.mRigidbody.velocity = Vector3.Lerp(helicopter.mRigidbody.velocity, new Vector3(helicopter.mRigidbody.velocity.x, 0, helicopter.mRigidbody.velocity.z), Time.deltaTime);
                    }
                    else
                    {
                        helicopter.mRigidbody.velocity = Vector3.Lerp(helicopter.mRigidbody.velocity, new Vector3(helicopter.mRigidbody.velocity.x, helicopter.UpSpeed, helicopter.mRigidbody.velocity.z), Time.deltaTime);
                    }
                }
            }
        }
        else
        {
            // With no input, vertical speed eases to zero. The rotor winds down at 0.2 per second,
            // clamped at 0, only when the status is not Fly, so a flying helicopter keeps full
            // rotor speed and can climb again at once.
            helicopter.mRigidbody.velocity = Vector3.Lerp(helicopter.mRigidbody.velocity, new Vector3(helicopter.mRigidbody.velocity.x, 0, helicopter.mRigidbody.velocity.z), Time.deltaTime);
            if (helicopter.status != Helicopter.Status.Fly)
            {
                helicopter.airscrewSpeed -= Time.deltaTime * 0.2f;
                if (helicopter.airscrewSpeed <= 0)
                {
                    helicopter.airscrewSpeed = 0;
                }
            }
        }

        UpdateUpAndDownBtnPoint();

    }

    #region 上升下降按钮(新)
    
    //点击
    void PressUpAndDownBtnDown(tk2dUIItem item)
    {
        Debug.Log("PressUpAndDownBtnDown");
        Debug.Log(upAndDownBtnPos);
        isPressUpAndDownBtn = true;

        // Each press starts the smoothed offset from the knob's centre.
        offsetY = 0;


        // On level 1 the first press moves to the second tutorial prompt, and Study's flag and
        // flag02 each trigger their step once before being cleared.
        if (MyGameManager.GetInstance().curLevel == 1)
        {
            if (!isFirstPressUpAndDownBtn)
            {
                isFirstPressUpAndDownBtn = true;
                Study.instance.Test();
                MyGameManager.GetInstance().isStudy = false;
                Study.instance.ShowSecondStudy();
            }

            if (Study.instance.flag)
            {
                Study.instance.flag = false;
                Study.instance.Test();
            }


            if (Study.instance.flag02)
            {
                Debug.Log("flag02");
                Study.instance.flag02 = false;
                Study.instance.PressNextBtn();
            }
        }


    }
    //从按钮上抬起手指
    void PressUpAndDownBtnUp()
    {
        Debug.Log("PressUpAndDownBtnUp");
      
    }
    //释放
    void PressUpAndDownBtnRelease()
    {
        Debug.Log("PressUpAndDownBtnRelease");
        // Recentres the knob and drops the up/down intent, which is what ends a climb held through
        // the dead zone.
        upAndDownBtnPoint.transform.localPosition = Vector3.zero;
        isPressUpAndDownBtn = false;

        isUpOrDownHeld = false;
    }

    void UpdateUpAndDownBtnPoint()
    {
        // With control disabled the knob freezes and isUpOrDownHeld keeps its last value.
        if (MyGameManager.GetInstance().isCanControll)
        {
            if (isPressUpAndDownBtn)
            {
                // The offset is the finger's world y minus the cached button y, eased in at rate
                // 10 per second and clamped to plus or minus 0.8. A finger 1.5 above the button
                // ends at 0.8 and passes 0.3 after a few frames.
                offsetY = Mathf.Lerp(offsetY, (Camera.main.ScreenToWorldPoint(upAndDownBtn.Touch.position) - upAndDownBtnPos).y, Time.deltaTime * 10);
                if (offsetY >= 0.8f)
                {
                    offsetY = 0.8f;
                }
                if (offsetY <= -0.8f)
                {
                    offsetY = -0.8f;
                }

                // Between -0.3 and 0.3 is a dead zone: isUpOrDownHeld keeps its last value, so a climb
                // continues until the button is released.
                if (offsetY > 0.3f)
                {
                    isUpOrDownHeld = true;
                    helicopter.UpSpeed = Mathf.Abs(helicopter.UpSpeed);
                }
                else if (offsetY < -0.3f)
                {
                    if (helicopter.status == Helicopter.Status.Fly)
                    {
                        isUpOrDownHeld = true;
                        helicopter.UpSpeed = -Mathf.Abs(helicopter.UpSpeed);
                    }
                    else if (helicopter.status == Helicopter.Status.Land)
                    {
                        // Dragging down while landed clears the intent instead of pushing into the
                        // ground.
                        isUpOrDownHeld = false;
                    }
                }
                // The knob sprite is drawn at the clamped offset, at most 0.8 from centre.
                upAndDownBtnPoint.transform.localPosition = new Vector3(0, offsetY, 0);
            }
        }
    }

    #endregion

    /// <summary>
    /// Shows an opaque white mask with its collider on and hides the joystick colours, then fades
    /// the mask out and the joystick in over 1.5 seconds. TimeScaleIndependentUpdate keeps the
    /// fades running while timeScale is 0, and OnCompleteMask turns the collider off at the end.
    /// </summary>
    public void ActiveMask()
    {
        mask.GetComponent<BoxCollider>().enabled = true;
        mask.color = Color.white;

        EasyJoystick.instance.areaColor = new Color(1, 1, 1, 0);
        EasyJoystick.instance.touchColor = new Color(1, 1, 1, 0);

        HOTween.To(mask, 1.5f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(OnCompleteMask).Ease(EaseType.Linear));
        HOTween.To(EasyJoystick.instance, 1.5f, new TweenParms().Prop("areaColor", Color.white).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.Linear));
        HOTween.To(EasyJoystick.instance, 1.5f, new TweenParms().Prop("touchColor", Color.white).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.Linear));
    }

    void OnCompleteMask()
    {
        mask.GetComponent<BoxCollider>().enabled = false;
    }

    public void ToogleJoystick(bool active)
    {
        // Called every frame from Update, so any other change to joyStick's active state lasts
        // only until the next frame.
        joyStick.gameObject.SetActive(active);
    }
}
