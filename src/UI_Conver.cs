/*
 * Drives the main menu. Awake seeds the showAd preference, restores TimeManager.scale to 1 and
 * turns off bg's collider. Start seeds the level preference, plays menu music and collapses the
 * settings panel. Buttons forward to MyGameManager, and the two that leave the scene disable the
 * pressed item and switch bg's collider back on.
 */
using System.Linq.Expressions;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

//ui中心
public class UI_Conver : MonoBehaviour {

    public GameObject uiSet;

    bool isShowSet;

    public BoxCollider bg;

    void Awake()
    {
        // Writes 1 only on first run, leaving any stored value alone.
        if (!PlayerPrefs.HasKey("showAd"))
        {
            PlayerPrefs.SetInt("showAd", 1);
        }

        if (TimeManager.scale != 1)
        {
            TimeManager.scale = 1;
        }

        if (PlayerPrefs.HasKey("showAd"))
        {
        }


        bg.enabled = false;

    }

    void Start()
    {
        if (!PlayerPrefs.HasKey("level"))
        {
            PlayerPrefs.SetInt("level", 1);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
        }

        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);

        // A y scale of 0 collapses the panel, matching isShowSet starting false.
        uiSet.transform.localScale = new Vector3(1, 0, 1);
    }

    void Update()
    {
    }


    void PressRemoveAdsBtn()
    {
        MyGameManager.GetInstance().PressRemoveAdsBtn();
    }

    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }

    void PressFbBtn()
    {
        MyGameManager.GetInstance().PressFbBtn();
    }

    void PressTtBtn()
    {
        MyGameManager.GetInstance().PressTtBtn();
    }

    void PressStartBtn(tk2dUIItem item)
    {
        item.enabled = false;
        MyGameManager.GetInstance().GotoLevelSelectScene();
        bg.enabled = true;
    }

    void PressSetBtn()
    {
        isShowSet = !isShowSet;
        ShowSet();
    }

    void PressHelpBtn(tk2dUIItem item)
    {
        item.enabled = false;
        MyGameManager.GetInstance().GotoHelpScene();
        bg.enabled = true;
    }

    void ShowSet()
    {
        if (isShowSet)
        {
            // Killing any running scale tween first keeps a quick second press from leaving two
            // tweens competing over localScale.
            HOTween.Kill(uiSet.transform);
            HOTween.To(uiSet.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one));
        }
        else
        {
            HOTween.Kill(uiSet.transform);
            HOTween.To(uiSet.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1, 0, 1)));
        }
    }

}
