/*
 * Level button driven by GameData. On each enable it takes the level number from the button name
 * after its first seven characters and reads the saved grade. From the grade it sets three star
 * sprites, the lock renderer and the click subscription. Grade -1 means no saved result. Such a
 * level is unlocked only if it is level 1 or the previous level has a grade above 0. In debug
 * builds grades come from "DebugLevel" keys and every button is unlocked. A click stores the
 * level, shows the loading object and starts GameData's delayed load.
 */
using UnityEngine;
using System;

public class LevelButtonControl : MonoBehaviour
{
        public tk2dUIItem button;

        public tk2dSprite lockLevel;

        public tk2dSprite star1;

        public tk2dSprite star2;

        public tk2dSprite star3;

        private int level = -1;

        private int grade = -1;

	private void OnEnable()
	{
	        // For example, a seven-character prefix followed by "12" gives level 12; a non-numeric
	        // remainder throws.
	        level = Convert.ToInt32(button.name.Substring(7));

	        if(GameData.isDebugVersioin)
	        {
	                grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
	        }
	        else
	        {
	                grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
	        }

	        switch(grade)
	        {
	        case -1:
	                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                        star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                        star3.spriteId = star3.GetSpriteIdByName("DarkStar");

	                // The previous level's grade is read from "Level" keys even in debug builds,
	                // but the debug block below unlocks everything anyway. A previous grade of 0
	                // keeps this level locked, while a grade of 2 on level 4 unlocks level 5.
	                if(level == 1 || PlayerPrefs.GetInt("Level" + (level - 1).ToString(), -1) > 0)
	                {
	                        lockLevel.GetComponent<Renderer>().enabled = false;
	                        
	                        button.OnClick += LoadLevel;
                                button.enabled = true;
	                }
	                else
	                {
	                        lockLevel.GetComponent<Renderer>().enabled = true;
                                
                                // Disabling the tk2dUIItem blocks clicks on a locked button.
                                button.enabled = false;
	                }
	                break;
	        // Grade 0 shows the level as open with dark stars, but by the check above it does not
	        // unlock the next level.
	        case 0:
	                lockLevel.GetComponent<Renderer>().enabled = false;

	                star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                        star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                        star3.spriteId = star3.GetSpriteIdByName("DarkStar");

                        button.OnClick += LoadLevel;
	                break;
	        case 1:
	                lockLevel.GetComponent<Renderer>().enabled = false;

	                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                        star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                        star3.spriteId = star3.GetSpriteIdByName("DarkStar");

	                button.OnClick += LoadLevel;
	                break;
	        case 2:
	                lockLevel.GetComponent<Renderer>().enabled = false;

	                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                        star2.spriteId = star2.GetSpriteIdByName("LightStar");
                        star3.spriteId = star3.GetSpriteIdByName("DarkStar");

	                button.OnClick += LoadLevel;
	                break;
	        case 3:
	                lockLevel.GetComponent<Renderer>().enabled = false;

	                star1.spriteId = star1.GetSpriteIdByName("LightStar");
                        star2.spriteId = star2.GetSpriteIdByName("LightStar");
                        star3.spriteId = star3.GetSpriteIdByName("LightStar");

	                button.OnClick += LoadLevel;
	                break;
	        }

	        // Removing the handler before adding it leaves exactly one subscription, whichever
	        // case above already added one. Removing a handler that is not subscribed does
	        // nothing.
	        if(GameData.isDebugVersioin)
	        {
	                lockLevel.GetComponent<Renderer>().enabled = false;
                        button.OnClick -= LoadLevel;
                        button.OnClick += LoadLevel;
                        button.enabled = true;
	        }
	}

	private void OnDisable()
	{
	        // OnEnable adds the handler on every enable, so removing it here keeps repeated enable
	        // and disable cycles from stacking handlers.
	        button.OnClick -= LoadLevel;
	}
	
	private void LoadLevel()
	{
	        GameData.currentLevel = level;

	        GameData.InstantiateLoading();

	        // The coroutine runs on this component, so disabling or destroying this object stops
	        // it before the two-second wait ends.
	        StartCoroutine(GameData.WaitAndLoadLevel(2.0f));
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
