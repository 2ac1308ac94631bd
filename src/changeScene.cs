using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour
{
	
	/// <summary>
	/// Must be set to the target scene before this scene starts.
	/// </summary>
	public static string changeSceneName = "sad";
	AsyncOperation async;//AsyncOperation当前异步状态信息。包括这个场景（进度）加载。
	public tk2dTextMesh text;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (loadScene ());
	}

	
	IEnumerator loadScene ()
	{
		async = Application.LoadLevelAsync (changeSceneName);//将加载关卡(异步)，这意味着会立即返回，而不是等待关卡完成。
		yield return async;
	}
	// Update is called once per frame
	void Update ()
	{
		// Shows raw progress from 0 to 1, e.g. "0.9".
		text.text = "" + async.progress;
		text.Commit ();
	}
}
