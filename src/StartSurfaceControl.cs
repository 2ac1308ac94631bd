/*
 * Runs the start screen. On Start it passes loadingPlayerPrefs to GameData, reads the saved sound
 * settings into GameData and the main camera's audio source, and slides three buttons in with
 * iTween. OnEnable wires the five buttons to handlers that load the ChooseLevel, Setting or Help
 * scenes, open more games, or quit. When sound is on, starting the game plays the button's click
 * sound first, which delays the scene load by 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceControl : MonoBehaviour {
	
	public tk2dUIItem b_StartGame;
	public tk2dUIItem b_MoreGame;
	public tk2dUIItem b_Setting;
	public tk2dUIItem b_Help;
	public tk2dUIItem b_Quit;
    public GameObject loadingPlayerPrefs;
	
	// Use this for initialization
	void Start ()
    {
        //加载资源，读取缓存
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
        ReadPlayerPrefs(); 

        //播放开场动画
        StartCoroutine(ShowMovie());
	}
	
	// Update is called once per frame
	void Update ()
    {
        // On Android, the Back key quits directly from this screen.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp (KeyCode.Escape))
        {
            Application.Quit();
        }
    }
	
	void OnEnable()
    {
        b_StartGame.GetComponent<tk2dUIItem>().OnClick += StartGame;
		b_MoreGame.GetComponent<tk2dUIItem>().OnClick += GameData.MoreGames;
        b_Setting.GetComponent<tk2dUIItem>().OnClick += Setting;
		b_Help.GetComponent<tk2dUIItem>().OnClick += OnHelp;
		b_Quit.GetComponent<tk2dUIItem>().OnClick += Quit;
	}

    void OnDisable()
    {
    }

    void StartGame()
    {
        if (GameData.isOnSound)
        {
            // Stops the menu music so the click sound plays alone before the delayed load.
            Camera.main.GetComponent<AudioSource>().Stop();
            b_StartGame.GetComponent<AudioSource>().volume = GameData.soundValue;
            b_StartGame.GetComponent<AudioSource>().Play();
            StartCoroutine(WaitAndLoadChooseLevel(1.5f));
        }
        else
            StartCoroutine(WaitAndLoadChooseLevel(0));
    }

    public IEnumerator WaitAndLoadChooseLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("ChooseLevel");
    }

    void Setting()
    {
        Application.LoadLevel("Setting");
        Debug.Log("Setting");
    }

    void OnHelp()
    {
        Debug.Log("Help");
        Application.LoadLevel("Help");
    }

    void Quit()
    {
        Application.Quit();
    }

    //加载并读取缓存
    void ReadPlayerPrefs()
    {
            if (Application.platform == RuntimePlatform.Android)
                GameData.isPC = false;
            if (Application.systemLanguage == SystemLanguage.English)
                GameData.isEnglisgVersion = true;
            else
                GameData.isEnglisgVersion = false;
            // A missing key defaults to 2, and only a stored value above 1.001 turns sound on, so
            // a saved 1.0 means off. The volume itself is always reset to 1.
            float savedSound = PlayerPrefs.GetFloat("SoundValue", 2);
            if (savedSound > 1.001f)
                GameData.isOnSound = true;
            else
                GameData.isOnSound = false;
            GameData.soundValue = 1;
		
            float savedBgm = PlayerPrefs.GetFloat("BgmValue", 2);
            if (savedBgm > 1.001f)
                GameData.isOnBgm = true;
            else
                GameData.isOnBgm = false;
            GameData.bgmValue = 1;
			
            // Mutes the main camera's music according to the saved flag; this needs a main camera
            // with an AudioSource.
            Camera.main.GetComponent<AudioSource>().mute = !GameData.isOnBgm;
            Camera.main.GetComponent<AudioSource>().volume = GameData.bgmValue;
        
    }

    IEnumerator ShowMovie()
    {
        float m_time = 1.0f;
        // MoveFrom places each button offset to the left and up, such as 5 units left and 2 up,
        // then animates it back to its placed position over one second.
        iTween.MoveFrom(b_MoreGame.gameObject, new Vector3(b_MoreGame.transform.position.x - 5f, b_MoreGame.transform.position.y + 2, b_MoreGame.transform.position.z), m_time);
        iTween.MoveFrom(b_Help.gameObject, new Vector3(b_Help.transform.position.x - 4f, b_Help.transform.position.y + 3f, b_Help.transform.position.z), m_time);
        iTween.MoveFrom(b_Setting.gameObject, new Vector3(b_Setting.transform.position.x - 3f, b_Setting.transform.position.y + 2, b_Setting.transform.position.z), m_time);
        yield return new WaitForSeconds(0f);
    }
}
