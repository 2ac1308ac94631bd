/*
 * Level-select screen. Start resets the time scale to 1, turns the bg collider off and plays the
 * main menu music. The back and help handlers disable their own button, change scene and turn bg
 * back on.
 */
using UnityEngine;

public class UI_LevelSelect_new01 : MonoBehaviour
{

    public BoxCollider bg;
    // Use this for initialization
    void Start()
    {
        if (TimeManager.scale != 1) {
            TimeManager.scale = 1;
        }

        
        bg.enabled = false;
        

        MySoundManager.GetInstance().PlayBgm( MySoundManager.BgmType.MainmenuBgm );
    }

    // Update is called once per frame
    void Update()
    {

    }

    void PressBackBtn(tk2dUIItem item)
    {
        // The pressed item is disabled before the scene change, so a second press on it is not
        // handled.
        item.enabled = false;
        MyGameManager.GetInstance().GotoConverScene();

        bg.enabled = true;

    }

    void PressMoreGamesBtn()
    {
        MyGameManager.GetInstance().PressMoreGamesBtn();
    }

    void PressRemoveAdsBtn()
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

    void PressHelpBtn(tk2dUIItem item)
    {
        item.enabled = false;
        MyGameManager.GetInstance().GotoHelpScene();
        bg.enabled = true;
    }
}
