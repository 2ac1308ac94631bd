/*
 * Models one junction whose four arms each hold RoadData entries for the roads that meet there.
 * Start drops entries that have no road, so later lookups never see them. ReturnCanUseRoad finds
 * which arm a car's road is on, then collects the outgoing (OUT) roads reachable by going
 * straight, turning right or turning left, chosen by the car's lane and a red-light flag. The
 * three direction methods map an arm to its target arm clockwise or counterclockwise and filter
 * the entries by road type.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficCube : MonoBehaviour
{
	/// <summary>
	/// Roads attached to each arm. An arm may mix incoming and outgoing roads, and only entries
	/// typed OUT are ever returned as destinations.
	/// </summary>
	public List<RoadData> up   = new List<RoadData>();
    public List<RoadData> down = new List<RoadData>();
    public List<RoadData> right = new List<RoadData>();
	public List<RoadData> left = new List<RoadData>();

    /// <summary>
    /// Arms in clockwise order. A right turn from an arm goes to the previous arm in this order and
    /// a left turn to the next one, so from Up a right turn leads to Left, a left turn to Right,
    /// and straight to Down.
    /// </summary>
    public enum TrafficPosition { Up = 1, Right = 2, Down = 3, Left = 4 }

    // Use this for initialization
    void Start()
    {
        // Rebuilds each arm list, keeping only entries whose road is set, and replaces the list
        // instance; anything that still holds the old list keeps the unfiltered one.
        List<RoadData> clearUpObj = new List<RoadData>();        
        foreach (RoadData roadData in up)
        {
            // An entry whose road was never assigned, or was cleared by
            // TrafficTest.ClearTrafficCubeRoads, is dropped here.
            if (null != roadData.road)
            {
                clearUpObj.Add(roadData);
            }
        }
        up = clearUpObj;

        List<RoadData> clearDownObj = new List<RoadData>();
        foreach (RoadData roadData in down)
        {
            if (null != roadData.road)
            {
                clearDownObj.Add(roadData);
            }
        }
        down = clearDownObj;

        List<RoadData> clearRightObj = new List<RoadData>();
        foreach (RoadData roadData in right)
        {
            if (null != roadData.road)
            {
                clearRightObj.Add(roadData);
            }
        }
        right = clearRightObj;

        List<RoadData> clearLeftObj = new List<RoadData>();
        foreach (RoadData roadData in left)
        {
            if (null != roadData.road)
            {
                clearLeftObj.Add(roadData);
            }
        }
        left = clearLeftObj;
    }

    /// <summary>
    /// Returns candidate next roads for a car leaving through selfRoad in the given lane. With no
    /// red light it returns the straight roads, plus right turns for the right or middle lane, plus
    /// left turns for the left or middle lane; the middle lane appends the straight roads a second
    /// time, so they occur twice. With a red light only the right and middle lanes get right turns,
    /// and a left lane gets an empty list.
    /// </summary>
    public List<CurvySpline> ReturnCanUseRoad(CurvySpline selfRoad, RoadData.RoadLaneState laneState, bool intrafficRedLight = false)
    {
        List<CurvySpline> list = new List<CurvySpline>();
        string obtainName = string.Empty;
        // If selfRoad is on no arm, Up is assumed. The four searches run in order, so a road
        // listed on several arms ends up with its last match: Left wins over Right, Down and Up.
        TrafficPosition current = TrafficPosition.Up;

        for(int i = 0; i < up.Count; i++)
        {
            if(up[i].road == selfRoad)
            {
                current = TrafficPosition.Up;
                break;
            }
        }

        for (int i = 0; i < down.Count; i++)
        {
            if (down[i].road == selfRoad)
            {
                current = TrafficPosition.Down;
                break;
            }
        }

        for (int i = 0; i < right.Count; i++)
        {
            if (right[i].road == selfRoad)
            {
                current = TrafficPosition.Right;
                break;
            }
        }

        for(int i = 0; i < left.Count; i++)
        {
            if (left[i].road == selfRoad)
            {
                for(int j = 0; j < left.Count; j++)
                {
                    list.Remove(left[j].road);
                }

                current = TrafficPosition.Left;
                break;
            }
        }

        if (intrafficRedLight)
        {   
            if(RoadData.RoadLaneState.RightLane == laneState || RoadData.RoadLaneState.middleLane == laneState)
            {
                list.AddRange(TurnRightRoad(current));
            }
        }
        else
        {
            // Straight roads go in first, so for a middle lane the list order is straight, right,
            // left, straight.
            list.AddRange(StraightRoad(current));

            if (RoadData.RoadLaneState.RightLane == laneState || RoadData.RoadLaneState.middleLane == laneState)
            {
                list.AddRange(TurnRightRoad(current));
            }

            if (RoadData.RoadLaneState.LeftLane == laneState || RoadData.RoadLaneState.middleLane == laneState)
            {
                list.AddRange(TurnLeftRoad(current));
            }

            if (RoadData.RoadLaneState.middleLane == laneState)
            {
                list.AddRange(StraightRoad(current));
            }
        }

        return list;
    }   

    /// <summary>
    /// Collects the OUT roads on the arm clockwise-next to current. When that arm is empty, it
    /// recurses as if the car came from that arm, so with Right empty a left turn from Up yields
    /// the OUT roads of Down.
    /// </summary>
    public List<CurvySpline> TurnLeftRoad(TrafficPosition current)
    {
        List<CurvySpline> list = new List<CurvySpline>();

        if(TrafficPosition.Up == current)
        {
            if(right.Count > 0)
            {
                for(int i = 0; i < right.Count; i++)
                {
                    if(RoadData.RoadType.OUT == right[i].roadType)
                    {
                        list.Add(right[i].road);
                    }
                }
            }
            else
            {
                // The empty Right arm is treated as the new origin, so its own left arm, Down, is
                // tried next.
                list = TurnLeftRoad(TrafficPosition.Right);
            }
        }
        else if (TrafficPosition.Right == current)
        {
            if (down.Count > 0)
            {
                for (int i = 0; i < down.Count; i++)
                {
                    if (RoadData.RoadType.OUT == down[i].roadType)
                    {
                        list.Add(down[i].road);
                    }
                }
            }
            else
            {
                list = TurnLeftRoad(TrafficPosition.Down);
            }
        }
        else if (TrafficPosition.Down == current)
        {
            if (left.Count > 0)
            {
                for (int i = 0; i < left.Count; i++)
                {
                    if (RoadData.RoadType.OUT == left[i].roadType)
                    {
                        list.Add(left[i].road);
                    }
                }
            }
            else
            {
                list = TurnLeftRoad(TrafficPosition.Left);
            }
        }
        else if (TrafficPosition.Left == current)
        {
            if (up.Count > 0)
            {
                for (int i = 0; i < up.Count; i++)
                {
                    if (RoadData.RoadType.OUT == up[i].roadType)
                    {
                        list.Add(up[i].road);
                    }
                }
            }
            else
            {
                list = TurnLeftRoad(TrafficPosition.Up);
            }
        }

        return list;
    }   

    /// <summary>
    /// Mirror of TurnLeftRoad going counterclockwise: from Up it reads Left, and with Left empty it
    /// recurses from Left and reads Down.
    /// </summary>
    public List<CurvySpline> TurnRightRoad(TrafficPosition current)
    {
        List<CurvySpline> list = new List<CurvySpline>();

        if (TrafficPosition.Up == current)
        {
            if (left.Count > 0)
            {
                for (int i = 0; i < left.Count; i++)
                {
                    if (RoadData.RoadType.OUT == left[i].roadType)
                    {
                        list.Add(left[i].road);
                    }
                }
            }
            else
            {
                list = TurnRightRoad(TrafficPosition.Left);
            }
        }
        else if (TrafficPosition.Right == current)
        {
            if (up.Count > 0)
            {
                for (int i = 0; i < up.Count; i++)
                {
                    if (RoadData.RoadType.OUT == up[i].roadType)
                    {
                        list.Add(up[i].road);
                    }
                }
            }
            else
            {
                list = TurnRightRoad(TrafficPosition.Up);
            }
        }
        else if (TrafficPosition.Down == current)
        {
            if (right.Count > 0)
            {
                for (int i = 0; i < right.Count; i++)
                {
                    if (RoadData.RoadType.OUT == right[i].roadType)
                    {
                        list.Add(right[i].road);
                    }
                }
            }
            else
            {
                list = TurnRightRoad(TrafficPosition.Right);
            }
        }
        else if (TrafficPosition.Left == current)
        {
            if (down.Count > 0)
            {
                for (int i = 0; i < down.Count; i++)
                {
                    if (RoadData.RoadType.OUT == down[i].roadType)
                    {
                        list.Add(down[i].road);
                    }
                }
            }
            else
            {
                list = TurnRightRoad(TrafficPosition.Down);
            }
        }

        return list;
    }

    /// <summary>
    /// Reads the OUT roads on the opposite arm only. Unlike the turn methods there is no fallback,
    /// so an empty opposite arm yields an empty list.
    /// </summary>
    public List<CurvySpline> StraightRoad(TrafficPosition current)
    {
        List<CurvySpline> list = new List<CurvySpline>();

        if (TrafficPosition.Up == current)
        {
            if (down.Count > 0)
            {
                for (int i = 0; i < down.Count; i++)
                {
                    if (RoadData.RoadType.OUT == down[i].roadType)
                    {
                        list.Add(down[i].road);
                    }
                }
            }
        }
        else if (TrafficPosition.Right == current)
        {
            if (left.Count > 0)
            {
                for (int i = 0; i < left.Count; i++)
                {
                    if (RoadData.RoadType.OUT == left[i].roadType)
                    {
                        list.Add(left[i].road);
                    }
                }
            }
        }
        else if (TrafficPosition.Down == current)
        {
            if (up.Count > 0)
            {
                for (int i = 0; i < up.Count; i++)
                {
                    if (RoadData.RoadType.OUT == up[i].roadType)
                    {
                        list.Add(up[i].road);
                    }
                }
            }
        }
        else if (TrafficPosition.Left == current)
        {
            if (right.Count > 0)
            {
                for (int i = 0; i < right.Count; i++)
                {
                    if (RoadData.RoadType.OUT == right[i].roadType)
                    {
                        list.Add(right[i].road);
                    }
                }
            }
        }

        return list;
    }
}
