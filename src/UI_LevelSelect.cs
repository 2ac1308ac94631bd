/*
 * Level select screen. Awake restores TimeManager.scale to 1, Start plays menu music, and each
 * button forwards to MyGameManager.
 */
using System.Linq.Expressions;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

//ui
public class UI_LevelSelect : MonoBehaviour {

    void Awake()
    {
        if (TimeManager.scale != 1)
        {
            TimeManager.scale = 1;
        }

        if (PlayerPrefs.HasKey("showAd"))
        {
        }
    }

    void Start()
    {
        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);
    }

    void Update()
    {
    }

    void PressFbBtn()
    {
        MyGameManager.GetInstance().PressFbBtn();
    }

    void PressTtBtn()
    {
        MyGameManager.GetInstance().PressTtBtn();
    }

    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }

    void PressRemoveAdsBtn()
    {
        MyGameManager.GetInstance().PressRemoveAdsBtn();
    }

    void PressBackBtn(tk2dUIItem item)
    {
        // Disables the pressed item before leaving for the cover scene. Unlike the cover and help
        // screens, it enables no bg collider.
        item.enabled = false;
        MyGameManager.GetInstance().GotoConverScene();
    }
}
