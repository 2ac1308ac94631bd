// Stand-in for the Mixamo root-motion computer (not here): it takes the move of the root bone
// since the last computation, in the character's space and on the mode's axes, as deltaPosition,
// and puts the bone back, so the motion can go to the character instead of the bone.
using UnityEngine;

public enum RootMotionComputationMode
{
	ZTranslation = 1
}

public class RootMotionComputer : MonoBehaviour
{
	/// <summary>The bone the clips move, set by the host as the scene did.</summary>
	public Transform rootBone;
	public bool applyMotion = true;
	public bool isManagedExternally;
	public RootMotionComputationMode computationMode;
	public Vector3 deltaPosition;
	Vector3 rest;

	public void Initialize()
	{
		deltaPosition = Vector3.zero;
		if (rootBone != null)
			rest = transform.InverseTransformPoint(rootBone.position);
	}

	public void ComputeRootMotion()
	{
		deltaPosition = Vector3.zero;
		if (rootBone == null)
			return;
		Vector3 now = transform.InverseTransformPoint(rootBone.position);
		deltaPosition = now - rest;
		if (computationMode == RootMotionComputationMode.ZTranslation)
			deltaPosition = new Vector3(0, 0, deltaPosition.z);
		rootBone.position = transform.TransformPoint(now - deltaPosition);
		if (applyMotion)
			transform.position += transform.TransformDirection(deltaPosition);
	}
}
