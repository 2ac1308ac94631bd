/*
 * Points a guide arrow at one of several target transforms, picked by the manager's 1-based target
 * index, and hides its mesh when that target is missing or close. Awake fills the start positions
 * and scales before Start applies entry 0. Start also reports the number of targets back to the
 * manager, and Update re-aims the arrow every frame.
 */
using UnityEngine;
using System.Linq;
public class Arrow : MonoBehaviour
{
	//箭头目标对象
	public Transform target;
	[HideInInspector]
	public Transform mTransform;
	public static Arrow instanse;
	public Transform[] targets;
	[HideInInspector]
	public Vector3[] initPoses;
	[HideInInspector]
	public Vector3[] initScales;
	private MeshRenderer mr;
	private Transform arrow2;

	void Awake()
	{
		// Awake runs before Start, so these tables are ready when Start applies entry 0 below.
		initPoses = new Vector3[]{ new Vector3 (0, 2.3f, 6.3f), new Vector3 (0, 2.3f, 4.9f), new Vector3 (0, 1.28f, 5.5f) };
		initScales = new Vector3[]{ Vector3.one, Vector3.one, Vector3.one * 0.8f };
	}

	void Start()
	{
		instanse = this;
		mTransform = gameObject.transform;
		// targetIndex is 1-based: a value of 1 picks targets[0], and a value of 0 or one above
		// targets.Length throws.
		target = targets [MyGameManager.GetInstance().targetIndex - 1];
		target.localPosition = new Vector3(0f, 2.3f, 0f);

		mTransform.localPosition = new Vector3 (0f, 2.3f, 5.5f);
		//索取章节内关卡总数
		MyGameManager.GetInstance().targetCount = targets.Length;
		target.parent.localScale = Vector3.one;
		mr = gameObject.GetComponentInChildren<MeshRenderer>();
		mTransform.localPosition = initPoses[0];
		mTransform.localScale = initScales[0];
		arrow2 = mTransform.FindChild("Arrow2");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Zeroes the child's world z angle each frame, so it keeps no roll while the parent turns
		// with LookAt.
		arrow2.eulerAngles = new Vector3(arrow2.eulerAngles.x, arrow2.eulerAngles.y, 0);
		// A destroyed or unset target tests false here, and the mesh is hidden.
		if(!target) {
			mr.enabled = false;
		} else {
		
		transform.LookAt(target.position);
		// Within 10 world units of the target the mesh is hidden, so the arrow shows only while
		// the target is still far off.
		if(Vector3.Distance(mTransform.position, target.position) <= 10) {
			mr.enabled = false;
			
		} else {
			mr.enabled = true;
		}
		}
	}

	void Test007() {
		string[] names = {"ada", "ii", "ab", "ggg", "acc", "eee", "dddd", "c", "bb"};   
		
		var results = from n in names
			where n.StartsWith("a")
				orderby n descending
				select n;
		foreach (var  item in results) {
			Debug.Log(item);
		}
	}
}
