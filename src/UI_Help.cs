/*
 * Help screen. Start turns off bg's collider and plays menu music. The close button disables
 * itself, returns to the cover scene and turns bg's collider back on, while the other buttons
 * forward to MyGameManager.
 */
using System.Linq.Expressions;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

//ui中心
public class UI_Help : MonoBehaviour {

    public BoxCollider bg;

    void Start()
    {
        bg.enabled = false;
        MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm);
    }

    void Update()
    {
    }

    void CloseBtn(tk2dUIItem item)
    {
		item.enabled = false;
        MyGameManager.GetInstance().GotoConverScene();
        bg.enabled = true;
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
}
