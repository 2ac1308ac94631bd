/*
 * Runs a swipeable level-select screen. The pages sit side by side under pagesParent, pageInterval
 * apart, and a row of dots marks the current page. Update drags the parent with the pointer and
 * relights the dot of whichever page is nearest the world origin. On release it either snaps back
 * or, for a quick swipe, calls NextPage or PrePage to tween one page over.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour
{
	public tk2dSprite[] dots;
	public GameObject[] pages;
	public GameObject pagesParent;
	
	public float pageInterval=3.5f;
	private int currentPage;
	
	private Vector3 begin;
	private Vector3 pagesStartPos;
	private bool isTouch;
	private float pressTime=0.05f;
	
	public tk2dUIItem b_Goback;
	public tk2dUIItem b_MoreGame;
	public GameObject loadingPlayerPrefs;
	/// <summary>
	/// Handlers are added on enable and removed on disable, so re-enabling the object never adds
	/// them twice.
	/// </summary>
	void OnEnable() {
		b_Goback.OnClick += GameData.LoadStartSurface;
		b_MoreGame.OnClick += GameData.MoreGames;
	}
	
	void OnDisable() {
		b_Goback.OnClick -= GameData.LoadStartSurface;
		b_MoreGame.OnClick -= GameData.MoreGames;
	}
	void Start () {
		GameData.loadingPlayerPrefs=loadingPlayerPrefs;
		Camera.main.GetComponent<AudioSource>().mute=!GameData.isOnBgm;
		Camera.main.GetComponent<AudioSource>().volume=GameData.bgmValue;

		// Page n is shown by placing the parent at x = -pageInterval*n, so pageInterval 3.5 and
		// page 2 give -7. A time of 0 puts it there at once.
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0);
	}
	
	void Update () {
		if(Application.platform==RuntimePlatform.Android){
			if(Application.platform==RuntimePlatform.Android){
				if(Input.GetKeyUp(KeyCode.Escape)){
					Application.LoadLevel("StartSurface");
				}
			}
		}
		
		if(Input.GetMouseButtonDown(0)){
			begin=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pagesStartPos=pagesParent.transform.position;
			isTouch=true; //判断是否是按着...
			// pressTime measures how long the press lasts, so a quick swipe can be told from a
			// slow drag.
			pressTime=0;
		}
		if(isTouch){
			// Only x follows the pointer; y and z are reset to 0 on every frame of the drag.
			pagesParent.transform.position=new Vector3(pagesStartPos.x+(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x),0,0);
			
			dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
			
			currentPage=GetCurrentPage();
			
			dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
			pressTime+=Time.deltaTime;
		}
		
		if(Input.GetMouseButtonUp(0)){
			isTouch=false;
			
			// A release within 0.3 seconds that moved more than 0.5 world units counts as a swipe;
			// slower or shorter gestures snap to the current page.
			if(pressTime<=0.3f ){
				float pan=Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x;
				if(pan>0.5f){
					PrePage();
				}else if(pan<-0.5f){
					NextPage();
				}else{
					pagesParent.transform.position=new Vector3(-pageInterval*currentPage,0,0);
				}
				
			}else{
				pagesParent.transform.position=new Vector3(-pageInterval*currentPage,0,0);
			}
		}
	}		
	
	//下一页
	void NextPage(){
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
		// The index is clamped at the last page. Because dragging has already moved currentPage to
		// the nearest page, a swipe steps one page beyond that.
		if(currentPage<pages.Length-1){
			currentPage++;
		}
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}
	//上一页
	void PrePage(){
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage>0){
			currentPage--;
		}
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}
	
	/// <summary>
	/// 缩放页面
	/// </summary>
	void ScalePages(float scale,float time=0.2f){
		for(int i=0;i<pages.Length;i++){
			iTween.ScaleTo(pages[i],new Vector3(scale,scale,scale),0.2f);
		}
	}

	void MovePages(float delta,float time){
		for(int i=0;i<pages.Length;i++){
			iTween.MoveAdd(pages[i],new Vector3(delta,0,0),time);
		}
	}
	
	/// <summary>
	/// Picks the page whose world x is closest to 0 and keeps the lower index on ties; for pages at
	/// -1.2 and 2.3 it returns 0.
	/// </summary>
	int GetCurrentPage(){
		float center=Mathf.Abs(pages[0].transform.position.x);
		
		int page=0;
		
		for(int i=1;i<pages.Length;i++){
			if(center>Mathf.Abs(pages[i].transform.position.x)){
				page=i;
				center=Mathf.Abs(pages[i].transform.position.x);
			}
		}
		return page;
	}
	
	void OnGUI(){
	}

}
