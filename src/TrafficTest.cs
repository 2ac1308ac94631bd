/*
 * Central traffic manager; a static single instance gives other scripts access to it. At start it
 * tags each TrafficCube name with its index and, 0.1 s later, gathers every road control point and
 * lays out CarMakerPoint spawners along the straight spans between control points. CreatCars,
 * given a spawn pose and a target point, either instantiates a new car from the prefabs or, at the
 * cap, reuses one parked by SetNoActive. The ContextMenu methods are editor tools that build the
 * road and cube lists, bind each cube's RoadData to its nearest road, and split long spans.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TrafficTest : MonoBehaviour
{
    public GameObject makeCarPoint;
    public List<CurvySplineSegment> pointList = new List<CurvySplineSegment>();
    public List<CurvySpline> roads;
    public List<TrafficCube> trafficCubes;
    public GameObject[] car;
    /// <summary>
    /// CreatCars instantiates only while carList holds fewer cars than this; at exactly this count
    /// it reuses pooled cars instead.
    /// </summary>
    public int maxCars = 10;
    /// <summary>
    /// Probability that a CreatCars call does anything: 0.3 lets about 30% of calls through.
    /// </summary>
    public float chance = 0.3f;
    public float smallway = 0.1f;
    public CurvySpline way;
    public List<NpcCarAI> carList;
    public List<GameObject> nousecar;
    public List<CarMakerPoint> makeList;
    /// <summary>
    /// Spacing in world units between spawners placed along one control-point span.
    /// </summary>
    public float carMakerPointDistanceInterval = 30f;
    /// <summary>
    /// Longest span that CheckRoadMaxStraightDistance leaves between neighbouring control points.
    /// </summary>
    public float maxStraighDistance = 40f;

    /// <summary>
    /// Set in Start; with several instances, the last one to start is the one held.
    /// </summary>
    public static TrafficTest single;

    // Use this for initialization
    void Start()
    {
        single = this;

        for(int i = 0; i < trafficCubes.Count; i++)
        {
            // Appends the index, so a cube named Cross becomes Cross0, and duplicated objects end
            // up with distinct names.
            trafficCubes[i].gameObject.name += i;
        }

        // Invoke finds Init by its name string, so renaming Init means changing this string too.
        Invoke("Init", 0.1f);
    }
    void Init()
    {
        // pointList is appended to without being cleared, so a second Init call would duplicate
        // every point.
        for (int i = 0; i < roads.Count; i++)
        {
            for (int j = 0; j < roads[i].ControlPoints.Count; j++)
            {
                pointList.Add(roads[i].ControlPoints[j]);
            }
        }

        MakeCreatCarPoint();
    }

    /// <summary>
    /// Parks a car in the reuse pool. The car stays in carList, so it still counts toward maxCars.
    /// </summary>
    public void SetNoActive(GameObject setcar)
    {
        nousecar.Add(setcar);
        setcar.SetActive(false);

    }

    public void CreatPoliceCar(int id){
        // id is an index into makeList, which matches the spawner's object name set in
        // MakeCreatCarPoint.
        makeList[id].iscanmake = false;
    }

    public void CreatCars(Vector3 forward, Vector3 point, CurvySplineSegment sstarget, CarMakerPoint makePoint = null)
    {
        // Draws a value in [0, 1]; above chance the call returns with nothing spawned.
        if (UnityEngine.Random.Range(0.0f, 1.0f) > chance)
        {
            return;
        }

        if (point.y > 1)
        {
            GameObject c = null;
            try
            {
                c = new GameObject();
                c.GetComponent<Rigidbody>().mass = 10;
            }
            catch (Exception e)
            {
                Debug.LogException(e, this);
                Destroy(c);
            }
        }

        // Pool path at the cap: the first car in nousecar is rewired to sstarget's spline, placed
        // and activated, then Init, ResetCar and the fade-in run on the live object.
        if (carList.Count == maxCars)
        {
            if (nousecar.Count == 0)
            {
                return;
            }


            // With no target the car stays parked, because it is only removed from the pool after
            // this check.
            if (!sstarget)
            {
                return;
            }

            GameObject nowpoliceCar = nousecar[0];
            nousecar.RemoveAt(0);

            NpcCarAI nowplice = nowpoliceCar.GetComponent<NpcCarAI>();
            nowplice.trafficWay = sstarget.Spline;

            nowplice.nowTarget = sstarget.transform;
            nowpoliceCar.transform.forward = forward;
            nowpoliceCar.transform.position = point;

            nowpoliceCar.SetActive(true);

            nowplice.isParkingNpcAi = false;
            nowplice.Init();
            nowplice.ResetCar();
            nowplice.SetAlphaFrom0To1();
            return;
        }


        // Index in 0..Length-1: with three prefabs, a draw from 0..299 such as 157 gives 157 % 3 =
        // 1.
        int rand = Mathf.Abs(UnityEngine.Random.Range(0, car.Length * 100)) % (car.Length);
        GameObject finalCar = (GameObject)GameObject.Instantiate(car[rand], point, Quaternion.Euler(0, 0, 0));
        // Kept inactive while it is configured, then activated once target, spline and pose are
        // set.
        finalCar.SetActive(false);
        // The name is the prefab name plus the new count, so Taxi with four cars already listed
        // gives Taxi5.
        finalCar.name = car[rand].name + (carList.Count + 1);
        NpcCarAI finalCarNpcCarAI = finalCar.GetComponent<NpcCarAI>();
        finalCarNpcCarAI.trafficWay = sstarget.Spline;
        finalCarNpcCarAI.nowTarget = sstarget.transform;
        finalCar.transform.forward = forward;
        finalCar.transform.position = point;
        finalCar.SetActive(true);
        finalCarNpcCarAI.InitBodyRender();
        finalCarNpcCarAI.SetAlphaFrom0To1();
        finalCarNpcCarAI.isParkingNpcAi = false;
        // Only new cars are added here; reused cars are already in carList.
        carList.Add(finalCarNpcCarAI);
    }

    /// <summary>
    /// Also callable from the component's context menu. Each call adds another CarPoints folder and
    /// more spawners.
    /// </summary>
    [ContextMenu("MakeCreatCarPoint")]
    void MakeCreatCarPoint()
    {
        GameObject folder = new GameObject("CarPoints");
        folder.transform.parent = this.transform;
        folder.transform.localPosition = Vector3.zero;
        folder.transform.localRotation = Quaternion.identity;

        for (int i = 0; i < roads.Count; i++)
        {
            for (int j = 0; j < roads[i].ControlPoints.Count; j++)
            {
                // The last control point has no successor, so it starts no span.
                if (!roads[i].ControlPoints[j].IsLastControlPoint)
                {
                    Vector3 start = roads[i].ControlPoints[j].transform.position;
                    Vector3 end = roads[i].ControlPoints[j + 1].transform.position;
                    float distance = 0;
                    Vector3 direction = (end - start).normalized;

                    Vector3 initPos = start;

                    // Places spawners at start, start+interval and so on while a full interval
                    // still fits before the end. A 100-unit span with interval 30 gets points at
                    // 0, 30 and 60, since 90+30 is not under 100.
                    while (Vector3.Distance(start, initPos) + carMakerPointDistanceInterval < Vector3.Distance(start, end))
                    {
                        // No spawner is placed where the point's height is 0.5 or more, but the
                        // spacing still advances.
                        if (initPos.y < 0.5f)
                        {
                            GameObject makePoint = (GameObject)GameObject.Instantiate(makeCarPoint, initPos, Quaternion.Euler(0, 0, 0));
                            makePoint.transform.forward = direction;
                            makePoint.GetComponent<CarMakerPoint>().forwd = direction;
                            // Each spawner faces along the straight span and targets the span's
                            // end control point.
                            makePoint.GetComponent<CarMakerPoint>().target = roads[i].ControlPoints[j+1];
                            makePoint.transform.parent = folder.transform;
                            makeList.Add(makePoint.GetComponent<CarMakerPoint>());
                            // The name is the spawner's index in makeList, which is the id
                            // CreatPoliceCar expects.
                            makePoint.name =string.Empty + (makeList.Count - 1);
                        }
                        distance += carMakerPointDistanceInterval;
                        initPos = start + direction * distance;
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
    }

    [ContextMenu("ClearArray")]
    public void ClearArray()
    {
        roads.Clear();
        trafficCubes.Clear();
    }

    [ContextMenu("SetTrafficCubeRoads")]
    public void SetTrafficCubeRoads()
    {
        for (int i = 0; i < roads.Count; i++)
        {
            roads[i].RefreshImmediately();
        }

        // Each RoadData on every arm is bound to the road whose first or last visible control
        // point is nearest its own position, then Init and SetInOrOut run on it; null cubes are
        // skipped. With roads empty the lookup returns 0 and roads[0] throws.
        for (int i = 0; i < trafficCubes.Count; i++)
        {
            TrafficCube trafficCube = trafficCubes[i];
            if (null == trafficCube)
                continue;

            for (int j = 0; j < trafficCube.up.Count; j++)
            {
                trafficCube.up[j].road = roads[GetCloseCurvySplineIndex(trafficCube.up[j].gameObject.transform.position)];
                trafficCube.up[j].Init();
                trafficCube.up[j].SetInOrOut();
            }

            for (int j = 0; j < trafficCube.down.Count; j++)
            {
                trafficCube.down[j].road = roads[GetCloseCurvySplineIndex(trafficCube.down[j].gameObject.transform.position)];
                trafficCube.down[j].Init();
                trafficCube.down[j].SetInOrOut();
            }

            for (int j = 0; j < trafficCube.right.Count; j++)
            {
                trafficCube.right[j].road = roads[GetCloseCurvySplineIndex(trafficCube.right[j].gameObject.transform.position)];
                trafficCube.right[j].Init();
                trafficCube.right[j].SetInOrOut();
            }

            for (int j = 0; j < trafficCube.left.Count; j++)
            {
                trafficCube.left[j].road = roads[GetCloseCurvySplineIndex(trafficCube.left[j].gameObject.transform.position)];
                trafficCube.left[j].Init();
                trafficCube.left[j].SetInOrOut();
            }
        }
    }

    [ContextMenu("ClearTrafficCubeRoads")]
    public void ClearTrafficCubeRoads()
    {
        for (int i = 0; i < trafficCubes.Count; i++)
        {
            TrafficCube trafficCube = trafficCubes[i];
            if (null == trafficCube)
                continue;

            for (int j = 0; j < trafficCube.up.Count; j++)
            {
                trafficCube.up[j].road = null;
            }

            for (int j = 0; j < trafficCube.down.Count; j++)
            {
                trafficCube.down[j].road = null;
            }

            for (int j = 0; j < trafficCube.right.Count; j++)
            {
                trafficCube.right[j].road = null;
            }

            for (int j = 0; j < trafficCube.left.Count; j++)
            {
                trafficCube.left[j].road = null;
            }
        }
    }

    /// <summary>
    /// Linear scan over both visible ends of each road; ties keep the earlier index because the
    /// test is strict. Returns 0 when roads is empty, the same as a match on the first road.
    /// </summary>
    public int GetCloseCurvySplineIndex(Vector3 position)
    {
        float distance = float.PositiveInfinity;
        int curvySplineIndex = 0;

        for (int i = 0; i < roads.Count; i++)
        {
            roads[i].RefreshImmediately();

            float currentDis = Vector3.Distance(position, roads[i].LastVisibleControlPoint.Position);
            if (currentDis < distance)
            {
                distance = currentDis;
                curvySplineIndex = i;
            }

            currentDis = Vector3.Distance(position, roads[i].FirstVisibleControlPoint.Position);
            if (currentDis < distance)
            {
                distance = currentDis;
                curvySplineIndex = i;
            }
        }

        return curvySplineIndex;
    }

    [ContextMenu("RefreshRoadList")]
    public void RefreshRoadList()
    {
        // Iterates backwards so RemoveAt does not shift unvisited entries, and drops null and
        // inactive roads.
        for (int i = roads.Count - 1; i >=0; i--)
        {
            if (null == roads[i] || !roads[i].gameObject.activeInHierarchy)
            {
                roads.RemoveAt(i);
            }
        }

        // Orders the roads with CurvySpline's default comparer.
        roads.Sort();
    }

    [ContextMenu("AddToRoadList")]
    public void AddToRoadList()
    {
        // GetComponentsInChildren without arguments skips inactive objects, and Contains keeps the
        // list free of duplicates.
        CurvySpline[] curvySplines = this.gameObject.GetComponentsInChildren<CurvySpline>();

        foreach(CurvySpline curvySpline in curvySplines)
        {
            if (!curvySpline.gameObject.activeInHierarchy || null == curvySpline || roads.Contains(curvySpline))
                continue;

            roads.Add(curvySpline);
        }
    }

    [ContextMenu("RefreshTrafficCubeList")]
    public void RefreshTrafficCubeList()
    {
        // Same backward pruning as RefreshRoadList, without sorting.
        for (int i = trafficCubes.Count - 1; i >= 0; i--)
        {
            if (null == trafficCubes[i] || !trafficCubes[i].gameObject.activeInHierarchy)
            {
                trafficCubes.RemoveAt(i);
            }
        }
    }

    [ContextMenu("AddToTrafficCubeList")]
    public void AddToTrafficCubeList()
    {
        TrafficCube[] childCubes = this.gameObject.GetComponentsInChildren<TrafficCube>();
        foreach(TrafficCube trafficCube in childCubes)
        {
            if (null == trafficCube || !trafficCube.gameObject.activeInHierarchy || trafficCubes.Contains(trafficCube))
                continue;

            trafficCubes.Add(trafficCube);
        }        
    }

    [ContextMenu("CheckMaxStraightDistance")]
    public void CheckMaxStraightDistance()
    {
        for(int i = 0; i < roads.Count; i++)
        {
            CheckRoadMaxStraightDistance(roads[i]);
        }
    }

    /// <summary>
    /// Walks the control points from the first visible one. Whenever a gap exceeds
    /// maxStraighDistance, a point is created by targetRoad.Add(firstPoint, true) and moved that
    /// distance toward the next point; it becomes the new current point while the next point stays
    /// the same. A 100-unit gap with limit 40 gains points at 40 and 80, leaving 20.
    /// </summary>
    public void CheckRoadMaxStraightDistance(CurvySpline targetRoad)
    {
        targetRoad.RefreshImmediately();
        CurvySplineSegment firstPoint = null, nextPoint = null;
        firstPoint = targetRoad.FirstVisibleControlPoint;
        nextPoint = null == firstPoint ? null : firstPoint.NextControlPoint;

        // Logs a message and skips the walk when the road has no first visible point or that point
        // has no successor.
        if (null == firstPoint)
        {
            Debug.Log("first is null");
        }
        else if (null == nextPoint)
        {
            Debug.Log("nextPoint is null");
        }

        float distance = 0;
        while (null != firstPoint && null != nextPoint)
        {
            Debug.Log("Distance of " + firstPoint.name + " --> " + nextPoint.name + " --> " + (firstPoint.Position - nextPoint.Position).magnitude);
            distance = (firstPoint.Position - nextPoint.Position).magnitude;
            if (distance > maxStraighDistance)
            {
                CurvySplineSegment result = targetRoad.Add(firstPoint, true);
                result.Position = firstPoint.Position + (nextPoint.Position - firstPoint.Position).normalized * maxStraighDistance;
                firstPoint = result;
            }
            else
            {
                firstPoint = nextPoint;
                nextPoint = firstPoint.NextControlPoint;
            }
        }
        Debug.Log("End Check " + targetRoad.name);
    }
}
