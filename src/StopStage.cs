using UnityEngine;

public class StopStage : MonoBehaviour
{
		public StopCube cube1;
		public StopCube cube2;
		public bool isShowCube;
		private bool winOver;
		private string notice;
		// Use this for initialization
		void Start ()
    {
				if (!isShowCube) {
						cube2.GetComponent<Renderer>().enabled = false;
						cube1.GetComponent<Renderer>().enabled = false;
				}
		}
	
		// Update is called once per frame
		void Update ()
    {
				if (!winOver && !GameData.isGameOver) {
						// The car must have stayed in both cubes for over 1 s.
						if (cube1.time > 1.0f && cube2.time > 1.0f) {
								// Euler angles run 0 to 360, so 350 against 5 gives 345; angleDiff above
								// 340 also counts as within 20 degrees.
								float angleDiff = Mathf.Abs (transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
								if (angleDiff < 20 || angleDiff > 340) {
										// winOver makes the win menu appear only once.
										winOver = true;
										GameData.isStop = true;
										GameData.isWin = true;
										GameObject tk2dUIManager = GameObject.FindGameObjectWithTag ("tk2dUIManager");
										GameObject winMenu = (GameObject)Instantiate (Resources.Load ("Prefab/WinMenu"));
										winMenu.transform.parent = tk2dUIManager.transform;
								}
						}
				}
		}
		void OnGUI ()
    {
		}
}
