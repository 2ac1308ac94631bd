/*
 * Marks one end of a road spline at a junction and ties the nearer end control point to the parent
 * TrafficCube, which NpcCarAI asks for the next road when it reaches a spline's end. SetInOrOut
 * labels the road from its object name. The gizmo methods draw a sphere and, when selected, a line
 * to that nearer end.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoadData : MonoBehaviour
{
    /// <summary>
    /// Passed by NpcCarAI to TrafficCube.ReturnCanUseRoad to pick roads for the car's lane.
    /// </summary>
    public enum RoadLaneState
    {
        middleLane = 0,
        LeftLane = -1,
        RightLane = 1
    }
    public enum RoadType
    {
        IN,
        OUT,
        INANDOUT
    }
    /// <summary>
    /// Shared by every road; NpcCarAI's side lanes sit half of it (1.6) from the centre line.
    /// </summary>
    public static float RoadWidth = 3.2f;
    public bool issmallway;
    public CurvySpline road;
    public RoadType roadType;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Needs road and a TrafficCube on the parent; the end nearer this object gets it, and on a tie
    /// the first end does.
    /// </summary>
    public void Init()
    {
        Vector3 first = road.FirstVisibleControlPoint.transform.position;
        Vector3 last = road.LastVisibleControlPoint.transform.position;
        if (Vector3.Distance(transform.position, first) > Vector3.Distance(transform.position, last))
        {
            road.LastVisibleControlPoint.trafficCube = transform.parent.GetComponent<TrafficCube>();
        }
        else
        {
            road.FirstVisibleControlPoint.trafficCube = transform.parent.GetComponent<TrafficCube>();
        }
    }

    public void SetInOrOut()
    {
        // "in" in any mix of case marks IN and is tested first; only lowercase "out" marks OUT;
        // other names leave roadType unchanged.
        if (gameObject.name.Contains("in") || gameObject.name.Contains("In") || gameObject.name.Contains("IN") || gameObject.name.Contains("iN"))
        {
            roadType = RoadType.IN;
        }
        else if (gameObject.name.Contains("out"))
        {
            roadType = RoadType.OUT;
        }
    }

    Color selectedNodeColor { get { return new Color(0.00f, 0.00f, 1.1333333f, 1.0000f); } }
    Color unselectedNodeColor { get { return new Color(0.78431374f, 0.88235295f, 0.13333334f, 1.0000f); } }


    void OnDrawGizmos()
    {
        DrawGizmos();
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(true);
    }

    /// <summary>
    /// Keeps gizmo spheres near one screen size: in perspective the radius is 0.0075 of the node's
    /// depth in front of the camera (0.75 at 100 units); in orthographic it is a fraction of
    /// orthographicSize.
    /// </summary>
    public float GetNodeGizmosSise(RoadData targetNode)
    {

        if (!Camera.current.orthographic)
        {
            Plane plane = new Plane();
            float dist = 0.0f;

            plane.SetNormalAndPosition(Camera.current.transform.forward, Camera.current.transform.position);
            plane.Raycast(new Ray(targetNode.transform.position, -Camera.current.transform.forward), out dist);

            return dist * 0.0075f;
        }
        else
        {
            return Camera.current.orthographicSize * 0.01875f;
        }
    }

    public void DrawlabelText(Vector3 position, string str)
    {
    }
    void DrawGizmos(bool isSelected = false)
    {

        if (isSelected)
        {
            Gizmos.color = selectedNodeColor;
            Gizmos.DrawSphere(transform.position, GetNodeGizmosSise(this));
            if (road != null)
            {
                // Missing ends default to float.MaxValue so they never count as nearer; when the
                // else branch runs, last is below MaxValue, so LastVisibleControlPoint is set.
                float first = float.MaxValue;
                float last = float.MaxValue;
                if (road.FirstVisibleControlPoint != null)
                {
                    first = (transform.position - road.FirstVisibleControlPoint.Position).magnitude;
                }
                if (road.LastVisibleControlPoint != null)
                {
                    last = (transform.position - road.LastVisibleControlPoint.Position).magnitude;
                }
                if (first <= last)
                {
                    if (road.FirstVisibleControlPoint != null)
                    {
                        Gizmos.DrawLine(transform.position, road.FirstVisibleControlPoint.Position);
                        DrawlabelText(road.FirstVisibleControlPoint.Position, road.FirstVisibleControlPoint.name);
                    }
                }
                else
                {
                    Gizmos.DrawLine(transform.position, road.LastVisibleControlPoint.Position);
                    DrawlabelText(road.LastVisibleControlPoint.Position, road.LastVisibleControlPoint.name);
                }
            }
        }
        else
        {
            Gizmos.color = unselectedNodeColor;
            Gizmos.DrawSphere(transform.position, GetNodeGizmosSise(this));
        }

    }
}
