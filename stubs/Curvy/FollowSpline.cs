// Stand-in for the Curvy spline package (not here): FollowSpline moves its object along its spline
// at Speed world units per second (scaled time), facing along the spline, and reports CurrentTF
// from 0 to 1. At an end it stops (Clamp) or turns back (PingPong), as the scene set.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
	public enum CurvyClamping
	{
		Clamp,
		PingPong
	}

	public class FollowSpline : MonoBehaviour
	{
		public float Speed;
		public CurvyClamping Clamping = CurvyClamping.Clamp;
		[SerializeField] CurvySpline spline;
		float tf;
		int direction = 1;

		/// <summary>Setting a spline starts the object over at its beginning.</summary>
		public CurvySpline Spline
		{
			get { return spline; }
			set
			{
				spline = value;
				tf = 0;
				direction = 1;
				Place();
			}
		}

		/// <summary>Fraction of the spline's length travelled, 0 to 1.</summary>
		public float CurrentTF
		{
			get { return tf; }
			set
			{
				tf = Mathf.Clamp01(value);
				Place();
			}
		}

		void Start()
		{
			Place();
		}

		void Update()
		{
			if (spline == null || Speed == 0)
				return;
			float length = spline.Length;
			if (length <= 0)
				return;
			tf += direction * Speed * Time.deltaTime / length;
			if (tf >= 1)
			{
				tf = 1;
				if (Clamping == CurvyClamping.PingPong)
					direction = -1;
			}
			else if (tf <= 0)
			{
				tf = 0;
				if (Clamping == CurvyClamping.PingPong)
					direction = 1;
			}
			Place();
		}

		void Place()
		{
			if (spline == null)
				return;
			transform.position = spline.Interpolate(tf);
			Vector3 tangent = spline.GetTangent(tf);
			if (tangent != Vector3.zero)
				transform.rotation = Quaternion.LookRotation(tangent);
		}
	}
}
