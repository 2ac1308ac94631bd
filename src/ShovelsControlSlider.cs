/*
 * Drives the shovel's local z angle from a tk2d scrollbar. Start sets the bar from the shovel's
 * current angle. Update moves the angle toward the bar's value at up to 35 degrees a second. Each
 * frame's change in angle is passed on to connecting shaft 2, and shaft 1 is re-placed and
 * re-aimed so the linkage follows the shovel.
 */
using UnityEngine;

public class ShovelsControlSlider : MonoBehaviour
{
	private Shovels shovels;

	//得出两个值的距离
	private float shovelsD_value;

	//shovels
	private tk2dUIScrollbar shovelsControlTs;

	private float shovelAngle;
	
	
	// Use this for initialization
	void Start ()
	{

		shovels = GameObject.FindGameObjectWithTag ("shovels").GetComponent<Shovels> ();

		//得出两个值的距离
		shovelsD_value = Mathf.Abs (shovels.maxRotation_z - shovels.minRotation_z);

		//shovels		
		shovelsControlTs = gameObject.GetComponent<tk2dUIScrollbar> ();

		//反推值
		float sliderValue = Mathf.Abs (shovels.transform.localEulerAngles.z - shovels.maxRotation_z);
		// Example: with max 60 and min 0 the span is 60, so a current angle of 15 gives |15-60|/60
		// = 0.75.
		sliderValue = sliderValue / shovelsD_value;
		shovelsControlTs.Value = sliderValue;
		// DeltaAngle turns the 0..360 euler reading into a signed angle, so a reading of 350
		// becomes -10.
		shovelAngle = Mathf.DeltaAngle (0, shovels.transform.localEulerAngles.z);

	}
	
	// Update is called once per frame
	void Update ()
	{
		float startVal = shovels.transform.localEulerAngles.z;
		// Readings of 180 or more are shifted down by 360 so startVal and endVal compare without a
		// wrap, turning 350 into -10.
		if (shovels.transform.localEulerAngles.z >= 180) {
			startVal = shovels.transform.localEulerAngles.z - 360;
		}

		float targetAngle = 0;
		// Value 0 gives maxRotation_z, the top of the shovel angle range.
		targetAngle = shovels.maxRotation_z - shovelsD_value * shovelsControlTs.Value;
		
		//底部铲子插进垃圾堆旋转的角度   采用平滑插值
		shovelAngle = Mathf.MoveTowards (shovelAngle, targetAngle, Time.deltaTime * 35f);
		//底部铲子插进垃圾堆旋转的角度   采用平滑插值
		shovels.transform.localEulerAngles = new Vector3 (shovels.transform.localEulerAngles.x, shovels.transform.localEulerAngles.y, shovelAngle);

		// endVal minus startVal is this frame's shovel turn, and shaft 2's x angle moves by 0.6
		// times it in the opposite direction.
		float endVal = shovels.transform.localEulerAngles.z;
		if (shovels.transform.localEulerAngles.z >= 180) {
			endVal = shovels.transform.localEulerAngles.z - 360;
		}
		
		//升降铲顶部动臂1旋转
		shovels.connectingShaft_2.localEulerAngles = new Vector3 (shovels.connectingShaft_2.localEulerAngles.x - (endVal - startVal) * .6f, 0f, 0f);
		
		//顶部动臂1移动并朝目标看齐
		shovels.connectingShaft_1.position = shovels.connectingShaft_1_Pos.position;
		// Shaft 1 is moved to its marker before LookAt, so it aims from its new position.
		shovels.connectingShaft_1.LookAt (shovels.connectingShaft_1_lookat);

	}
}
