/*
 * A pause menu that starts hidden at zero scale. Show activates it, sets GameData.isStop and pops
 * it in with a 0.3 second easeOutBack scale, and Hide reverses all of that.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour
{
		
    public tk2dUIItem continueButton;
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dSprite textSprite;
    public tk2dUIToggleButton stopButton;
		

    void OnEnable()
    {
        // Added on enable and removed on disable, so each Show and Hide cycle keeps exactly one
        // subscription.
        backButton.OnClick += GameData.LoadStartSurface;
        chooseButton.OnClick += GameData.LoadChooseLevel;
    }

    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
        chooseButton.OnClick -= GameData.LoadChooseLevel;
    }
		
		// Use this for initialization
		void Start () {
        // These are added only once, in Start, unlike the navigation handlers.
        continueButton.OnClick += ContinueGame;
        retryButton.OnClick += OnReset;
        transform.localScale = new Vector3(0, 0, 1);
        gameObject.active = false;
		}

		void Update()
		{
		}
	
		void OnReset()
		{
				GameData.Reset();
				Application.LoadLevel(Application.loadedLevelName);
		}

		public void Show()
		{
				gameObject.active = true;
				transform.localScale = new Vector3(0, 0, 1);
				GameData.isStop = true;
				iTween.ScaleTo(gameObject,iTween.Hash("name","stopmenu","time", 0.3,"x",1,"y",1,"EaseType","easeOutBack") );
		}

    void ContinueGame()
    {
        stopButton.IsOn = true;
    }

		public void Hide()
		{
				// Stops the named tween first so an unfinished Show scale cannot override the zero
				// scale.
				iTween.StopByName("stopmenu");
				transform.localScale = new Vector3(0, 0, 1);
				GameData.isStop = false;
				gameObject.active = false;
		}
}
