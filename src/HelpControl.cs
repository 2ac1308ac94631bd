/*
 * Runs a swipeable help pager. Dragging moves the pages' parent horizontally with the pointer, and
 * the page nearest world x = 0 gets the lit dot. On release, a quick swipe flips one page;
 * otherwise the pages snap back to the current page. Page i rests at x = -pageInterval * i. The
 * class also applies the music settings to the main camera's audio source, and returns to the
 * start screen on Back or Android Escape.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {

	public static bool scaleFlag = false; 
	public tk2dSprite[] dots;
	public GameObject[] helpPages;
	public GameObject pagesParent;
	public tk2dUIItem b_Goback;

	public float pageInterval = 3.5f;

	bool isTouch = false;

	int currentPage = 0;

	float pressTime = 0;

	private Vector3 begin;
	private Vector3 pagesStartPos;

	void OnEnable()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
	}
	void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}
	// Use this for initialization
	void Start () 
	{
		Camera.main.GetComponent<AudioSource> ().mute = !GameData.isOnBgm;
		Camera.main.GetComponent<AudioSource> ().volume = GameData.bgmValue;
	}

	void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				GameData.LoadStartSurface();
			}
		}
		if (Input.GetMouseButtonDown(0)) 
		{
			begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pagesStartPos = pagesParent.transform.position;
			isTouch = true;
			pressTime = 0;
		}
		if (isTouch) 
		{
			// Only x follows the drag offset from the press point; y and z are pinned to 0.
			pagesParent.transform.position = new Vector3(pagesStartPos.x + (Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x),0,0);
			// The lit dot tracks the page closest to centre during the drag, so currentPage can
			// change before release.
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
			currentPage = GetCurrentPage ();
			dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
			pressTime+=Time.deltaTime;
		}
		if(Input.GetMouseButtonUp(0))
		{
			isTouch = false;
			// 判断是否是点击
			if(pressTime  <= 0.3f)
			{
				float delta = Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x;
				if(delta >0.5f)
				{
					PrePage();
				}
				else if(delta < -0.5f)
				{
					NextPage();
				}
				else
				{
					pagesParent.transform.position = new Vector3(-pageInterval*currentPage,0,0);
				}
			}
			else
			{
				pagesParent.transform.position = new Vector3(-pageInterval*currentPage,0,0);
			}
		}
	}

	void NextPage()
	{
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		// Clamped at the last page, so a swipe there animates back to the same position.
		if(currentPage<helpPages.Length-1)
		{
			currentPage++;
		}
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}

	void PrePage()
	{
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage>0)
		{
			currentPage--;
		}
		dots[currentPage].spriteId = dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}

	void ScalePages(float scale,float time = 0.2f) 
	{
		for (int i=0; i<helpPages.Length; i++) 
		{
		}
	}

	void MovePages(float delta,float time)
	{
		for (int i=0; i<helpPages.Length; i++) 
		{
		}
	}

	int GetCurrentPage()
	{
		// Picks the page whose world x is closest to zero. On a tie the lower index wins, because
		// only a strictly smaller distance replaces the current pick. At least one page is
		// required.
		float abspos = Mathf.Abs (helpPages [0].transform.position.x);
		int result = 0;
		for (int i=1; i<helpPages.Length; i++) 
		{
			if(abspos > Mathf.Abs (helpPages [i].transform.position.x))
			{
				result = i;
				abspos = Mathf.Abs(helpPages[i].transform.position.x);
			}
		}
		return result;
	}

	void OnGUI()
	{

	}
}
