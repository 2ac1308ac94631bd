// Stand-in for the Curvy spline package (not here): a spline is its child objects that carry a
// CurvySplineSegment, in child order, joined by straight lines. Points are read live, so moving,
// adding or removing a child changes the spline at once. TF runs 0..1 along the length.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour, System.IComparable<CurvySpline>
{
	/// <summary>Splines sort by name, so TrafficTest's road list reads in name order.</summary>
	public int CompareTo(CurvySpline other)
	{
		return string.CompareOrdinal(name, other.name);
	}

	/// <summary>The control points: children with a CurvySplineSegment, in child order.</summary>
	public List<CurvySplineSegment> ControlPoints
	{
		get
		{
			List<CurvySplineSegment> list = new List<CurvySplineSegment>();
			for (int i = 0; i < transform.childCount; i++)
			{
				CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
				if (cp != null)
					list.Add(cp);
			}
			return list;
		}
	}

	/// <summary>The points that start a segment: all but the last (none below two points).</summary>
	public List<CurvySplineSegment> Segments
	{
		get
		{
			List<CurvySplineSegment> list = ControlPoints;
			if (list.Count > 0)
				list.RemoveAt(list.Count - 1);
			return list;
		}
	}

	public CurvySplineSegment FirstVisibleControlPoint
	{
		get
		{
			List<CurvySplineSegment> cps = ControlPoints;
			return cps.Count > 0 ? cps[0] : null;
		}
	}

	public CurvySplineSegment LastVisibleControlPoint
	{
		get
		{
			List<CurvySplineSegment> cps = ControlPoints;
			return cps.Count > 0 ? cps[cps.Count - 1] : null;
		}
	}

	/// <summary>World length of the polyline.</summary>
	public float Length
	{
		get { return LengthOf(ControlPoints); }
	}

	/// <summary>Points and lengths are read live from the children, so there is nothing to rebuild.</summary>
	public void RefreshImmediately()
	{
	}

	/// <summary>A new control point as a child right after (or before) controlPoint, at its position.</summary>
	public CurvySplineSegment Add(CurvySplineSegment controlPoint, bool insertAfter)
	{
		GameObject go = new GameObject("CP" + transform.childCount);
		go.transform.parent = transform;
		go.transform.position = controlPoint.Position;
		go.transform.SetSiblingIndex(controlPoint.transform.GetSiblingIndex() + (insertAfter ? 1 : 0));
		return go.AddComponent<CurvySplineSegment>();
	}

	/// <summary>The point at fraction tf of the length.</summary>
	public Vector3 Interpolate(float tf)
	{
		List<CurvySplineSegment> cps = ControlPoints;
		if (cps.Count == 0)
			return transform.position;
		if (cps.Count == 1)
			return cps[0].Position;
		float t;
		int i = Locate(cps, tf, out t);
		return Vector3.Lerp(cps[i].Position, cps[i + 1].Position, t);
	}

	/// <summary>Unit direction of the segment at fraction tf (zero without a segment).</summary>
	public Vector3 GetTangent(float tf)
	{
		List<CurvySplineSegment> cps = ControlPoints;
		if (cps.Count < 2)
			return Vector3.zero;
		float t;
		int i = Locate(cps, tf, out t);
		return (cps[i + 1].Position - cps[i].Position).normalized;
	}

	// Index of the segment holding fraction tf of the length, and the fraction t within it;
	// zero-length segments are passed over.
	int Locate(List<CurvySplineSegment> cps, float tf, out float t)
	{
		float left = Mathf.Clamp01(tf) * LengthOf(cps);
		int found = 0;
		t = 0;
		for (int i = 0; i + 1 < cps.Count; i++)
		{
			float d = Vector3.Distance(cps[i].Position, cps[i + 1].Position);
			if (d <= 0)
				continue;
			found = i;
			t = 1;
			if (left <= d)
			{
				t = left / d;
				return i;
			}
			left -= d;
		}
		return found;
	}

	static float LengthOf(List<CurvySplineSegment> cps)
	{
		float length = 0;
		for (int i = 0; i + 1 < cps.Count; i++)
			length += Vector3.Distance(cps[i].Position, cps[i + 1].Position);
		return length;
	}
}

public class CurvySplineSegment : MonoBehaviour
{
	/// <summary>The game's junction at this end of a road, set by RoadData.</summary>
	public TrafficCube trafficCube;

	/// <summary>The spline on the parent object.</summary>
	public CurvySpline Spline
	{
		get { return transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null; }
	}

	public int ControlPointIndex
	{
		get
		{
			CurvySpline spline = Spline;
			return spline != null ? spline.ControlPoints.IndexOf(this) : -1;
		}
	}

	public bool IsLastControlPoint
	{
		get
		{
			CurvySpline spline = Spline;
			return spline != null && spline.LastVisibleControlPoint == this;
		}
	}

	/// <summary>The following control point, null at the end.</summary>
	public CurvySplineSegment NextControlPoint
	{
		get
		{
			CurvySpline spline = Spline;
			if (spline == null)
				return null;
			List<CurvySplineSegment> cps = spline.ControlPoints;
			int i = cps.IndexOf(this);
			return i >= 0 && i + 1 < cps.Count ? cps[i + 1] : null;
		}
	}

	/// <summary>World position of the point.</summary>
	public Vector3 Position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}
}
