using UnityEngine;

public class CraneJibControlSlider : MonoBehaviour
{
	private CraneJib craneJib;
	
	private float craneJibD_value;
	private Shovels shovels;
	private tk2dUIScrollbar craneJibControlTs;

	private float jibAngle;
	private float aaa;
	void Awake()
	{
	}
	// Use this for initialization
	void Start ()
	{
		craneJib = GameObject.FindGameObjectWithTag ("cranejib").GetComponent<CraneJib> ();
		shovels = GameObject.FindGameObjectWithTag ("shovels").GetComponent<Shovels> ();
		// The slider's range covers the full crane angle span; Value 0 maps to maxRotation_x.
		craneJibD_value = Mathf.Abs (craneJib.maxRotation_x - craneJib.minRotation_x);
		craneJibControlTs=gameObject.GetComponent<tk2dUIScrollbar>();
		float sliderValue = Mathf.Abs (craneJib.transform.localEulerAngles.x - craneJib.maxRotation_x);
		sliderValue = sliderValue / craneJibD_value;
		craneJibControlTs.Value = sliderValue;
		jibAngle = Mathf.DeltaAngle (0, craneJib.transform.localEulerAngles.x);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float targetAngle = 0;
		// Value 0 gives maxRotation_x and Value 1 gives maxRotation_x minus the span.
		targetAngle = craneJib.maxRotation_x - craneJibD_value * craneJibControlTs.Value;
		
		// The angle moves at most 35 degrees per second toward the slider value; jibAngle starts at
		// the jib's angle, so the first frames move on from where it stands.
		jibAngle = Mathf.MoveTowards(jibAngle,targetAngle,Time.deltaTime*35);
		
		craneJib.transform.localEulerAngles = new Vector3 (jibAngle, craneJib.transform.localEulerAngles.y, craneJib.transform.localEulerAngles.z);
	}
}
