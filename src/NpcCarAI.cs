/*
 * Drives one traffic car toward the control points of a CurvySpline, one target at a time, from
 * FixedUpdate. Each step it fades the body alpha in or out, counts down the pause timer, and casts
 * three forward rays to choose full speed or a stop. Only while iscanuse is true does it steer
 * toward the target, advance to the next point when that point is reached or overshot, and move
 * forward. At the end of a road spline, the TrafficCube on the last control point offers the next
 * spline. Parking cars start still, skip the lane offset and fade out after their last point.
 * Start caches the transform before the Init it schedules 0.1 s later, because Init reads that
 * cached transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NpcCarAI : MonoBehaviour
{

    /// <summary>
    /// Layers hit by the three forward rays; a hit on any collider not named in the ignore checks
    /// counts as a blocker.
    /// </summary>
    public LayerMask raycastLayers;
    /// <summary>
    /// 1 when the way ahead is clear and 0 when blocked; it multiplies maxSpeed to give the speed
    /// the car eases toward.
    /// </summary>
    public int motoDir;
    /// <summary>
    /// Steering sign taken from the target's local x: 1 turns right, -1 turns left, 0 holds course
    /// inside the dead band.
    /// </summary>
    public int angleDir;
    /// <summary>
    /// Length of the forward rays, and the yaw in degrees of the two side rays either side of
    /// straight ahead.
    /// </summary>
    public int tightRayDistance = 20;
    public int tightRayAngle = 10;

    public CurvySpline trafficWay;
    public ChangeColor[] carEffectList;
    public Transform nowTarget;
    /// <summary>
    /// Point actually steered at: the control point shifted sideways by roadLaneOffset,
    /// perpendicular to the segment from the previous target.
    /// </summary>
    public Vector3 nowTargetPosition;
    /// <summary>
    /// Previous target's position, used only to get that segment's direction; Init seeds it with
    /// the car's own position.
    /// </summary>
    public Vector3 oldTargetPosition;

    public float speed = 10.0f;
    public float oldSpeed = 10.0f;
    public float maxSpeed = 10.0f;
    /// <summary>
    /// Speed changes by twice this per second, so at the default 10 a drop from 10 to 0 takes 0.5
    /// s.
    /// </summary>
    public float detalSpeed = 10.0f;
    /// <summary>
    /// A target counts as reached once the horizontal distance to it is at or below this.
    /// </summary>
    public float targetRange = 1.0f;
    public float roadLaneOffset = 0.0f;
    public RoadData.RoadLaneState currentRoadLaneState = RoadData.RoadLaneState.RightLane;
    /// <summary>
    /// Index into trafficWay.ControlPoints of the current target; when it reaches the count it
    /// wraps to 0.
    /// </summary>
    public int nowTargetNumber = 0;
    public float distance = 0;

    Transform myTransfrom;

    Vector3 point = new Vector3(0.0f, 0.0f, 0.0f);
    public TrafficCube nowTrafficCube;
    public bool iscanuse = false;

    /// <summary>
    /// Closest horizontal distance reached to the current target; reset to infinity whenever the
    /// target changes so the overshoot test starts fresh.
    /// </summary>
    public float minDistance = Mathf.Infinity;
    /// <summary>
    /// Steering dead band as a fraction of distance: at 50 units, a target within 1 unit (50 ×
    /// 0.02) of the car's centre line gives angleDir 0.
    /// </summary>
    public float scale = 0.02f;
    public bool hasCarInF = false;
    public NPCDetect detect;
    public IsInCamera isInCamera;
    /// <summary>
    /// Countdown in seconds while driving is paused; when it crosses zero in FixedUpdate, iscanuse
    /// turns true, so large values keep the car still that long.
    /// </summary>
    public float reBacktime = 1.0f;
    /// <summary>
    /// Seconds the car may stay tilted over 50° before it is handed to TrafficTest.SetNoActive;
    /// recycleLeftTime holds that time and resets whenever the car is upright.
    /// </summary>
    public float recycleTime = 10.0f;
    public float recycleLeftTime = 0.0f;
    public GameObject fireP;
    public GameObject expoP;
    public GameObject breakBody;
    public int skip = 10;
    int fu;
    /// <summary>
    /// Time spent with the car at or above 2 units height; after 5 s the car stops driving.
    /// </summary>
    public float keeptime = 0.0f;
    public float keepDirectionTimeInterval
    {
        get
        {
            return 0.25f;
        }
    }
    public GameObject[] steeringWheels;
    public GameObject[] allWheels;
    public float wheelRadiu = 0.35f;
    public float maxSteeringAngle = 35.0f;
    public float rotationSpeed = 20.0f;

    public float currentSterringAngle = 0.0f;
    public float forwardAngle = 0.0f;
    public float rightAngle = 0.0f;

    /// <summary>
    /// Alpha changes by this much per second during a fade, so the default 1 fades in about one
    /// second.
    /// </summary>
    public float bodyAlphaChangeSpeed = 1.0f;

    public float bodyAlpha = 1.0f;

    public Vector3 distanceVector;

    public GameObject rayOrignPosition;

    public MeshRenderer[] bodyMeshRenders;
    public bool inShowing = false;
    public bool inDisappearing = false;

    public float keepDirectionLeftTime = 0;

    /// <summary>
    /// Shared materials saved before a fade-in so they can be put back once alpha reaches 1.
    /// </summary>
    [SerializeField] private List<Material> bodyShareMaterial = new List<Material>();



    /// <summary>
    /// Parking cars take no lane offset, stay still until StartParkingNpc, and fade out instead of
    /// picking a new road.
    /// </summary>
    public bool isParkingNpcAi = true;

    /// <summary>
    /// Non-trigger colliders on the PlayerCar layer now inside this car's trigger; while any are
    /// present, forward speed and turn rate are multiplied by carTargetTriggerSpeedScale.
    /// </summary>
    public List<Collider> carTargetTriggerCollider = new List<Collider>();
    /// <summary>
    /// Non-trigger colliders on the NpcCars layer inside the trigger, kept in step by the enter and
    /// exit handlers.
    /// </summary>
    public List<Collider> npcCarTriggerCollider = new List<Collider>();
    public float carTargetTriggerSpeedScale = 0.1f;
    public float npcTriggerSpeedScale = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Cached here because Init and FixedUpdate read myTransfrom.
        myTransfrom = transform;
        InitBodyRender();
        Invoke("Init", 0.1f);
    }
    public void InitBodyRender()
    {
        // Collects every child MeshRenderer; the fade methods and the saved shared materials index
        // this array by position.
        bodyMeshRenders = transform.GetComponentsInChildren<MeshRenderer>();
    }

    /// <summary>
    /// Reading .material gives each renderer its own material copy, so the shared materials are
    /// saved first for LoadShareMaterial to restore.
    /// </summary>
    public void SetAlphaFrom0To1()
    {
        SaveShareMaterial();
        inShowing = true;
        bodyAlpha = 0;
        for (int i = 0; i < bodyMeshRenders.Length; i++)
        {
            bodyMeshRenders[i].material.SetFloat("_Alpha", bodyAlpha);
        }
    }
    public void SaveShareMaterial()
    {
        // Saves only once, so a second fade-in does not overwrite the originals with the
        // per-renderer copies.
        if (bodyShareMaterial.Count == 0)
        {
            for (int i = 0; i < bodyMeshRenders.Length; i++)
            {
                bodyShareMaterial.Add(bodyMeshRenders[i].sharedMaterial);
            }
        }
    }
    public void LoadShareMaterial()
    {
        if (bodyShareMaterial.Count == 0)
        { return; }
        else
        {
            // Indexes bodyShareMaterial by renderer position, so the renderer list must not change
            // between save and load. The per-renderer copy made by the fade is destroyed.
            for (int i = 0; i < bodyMeshRenders.Length; i++)
            {
                Destroy(bodyMeshRenders[i].material);
                bodyMeshRenders[i].sharedMaterial = bodyShareMaterial[i];
            }
        }
    }

    public void SetAlphaFrom1To0()
    {
        // Callers repeat this every step (a lifted car, a parking car circling its last point), so
        // a fade under way is not restarted.
        if (inDisappearing)
            return;
        // Starts from full alpha; FixedUpdate lowers it and destroys the car once it drops below
        // 0.
        inDisappearing = true;
        bodyAlpha = 1;
        for (int i = 0; i < bodyMeshRenders.Length; i++)
        {
            bodyMeshRenders[i].material.SetFloat("_Alpha", bodyAlpha);
        }
    }

    /// <summary>
    /// Lets a parking car start driving; NpcCarParkingTrigger calls it when the player car enters
    /// its trigger.
    /// </summary>
    public void StartParkingNpc()
    {
        iscanuse = true;
    }

    public void Init()
    {
        minDistance = Mathf.Infinity;
        // With laneNumber 0 the middle lane and a zero offset are chosen; 1 or 2 would give the
        // right or left lane at half of RoadData.RoadWidth (1.6 by default).
        int laneNumber = 0;
        if (laneNumber == 0)
        {
            currentRoadLaneState = RoadData.RoadLaneState.middleLane;
            roadLaneOffset = 0;
        }
        else if (laneNumber == 1)
        {
            currentRoadLaneState = RoadData.RoadLaneState.RightLane;
            roadLaneOffset = -RoadData.RoadWidth / 2;
        }
        else if (laneNumber == 2)
        {
            currentRoadLaneState = RoadData.RoadLaneState.LeftLane;
            roadLaneOffset = RoadData.RoadWidth / 2;
        }

        oldTargetPosition = myTransfrom.position;
        if (isParkingNpcAi == false)
        {
            // Moves a road car sideways into its lane; with the zero offset above it stays in
            // place.
            myTransfrom.position += myTransfrom.right * roadLaneOffset;
        }
        // Without a preset target the car heads for the first control point and nowTargetNumber
        // keeps its value (0 by default); a preset target supplies its own index.
        if (nowTarget == null)
        {
            nowTarget = trafficWay.ControlPoints[0].transform;
        }
        else
        {
            nowTargetNumber = nowTarget.gameObject.GetComponent<CurvySplineSegment>().ControlPointIndex;
        }
        if (isParkingNpcAi == false)
        {
            // Crossing the segment direction with up gives a horizontal perpendicular; with offset
            // 0 the target is the control point itself.
            nowTargetPosition = nowTarget.position + Vector3.Cross(nowTarget.position - oldTargetPosition, Vector3.up).normalized * roadLaneOffset;
            iscanuse = true;
        }
        else
        {
            nowTargetPosition = nowTarget.position;
            iscanuse = false;// parking car can not move
            // Keeps the countdown from enabling the car for 10000 s, leaving StartParkingNpc to
            // start it.
            reBacktime = 10000;
        }
    }


    void FixedUpdate()
    {
        // Fade-in: alpha rises by bodyAlphaChangeSpeed per second; at 1 it is clamped and the
        // saved shared materials replace the per-renderer copies.
        if (inShowing)
        {
            if (bodyAlpha < 1)
            {
                bodyAlpha += (Time.deltaTime * bodyAlphaChangeSpeed);
                for (int i = 0; i < bodyMeshRenders.Length; i++)
                {
                    bodyMeshRenders[i].material.SetFloat("_Alpha", bodyAlpha);
                }
                if (bodyAlpha >= 1.0f)
                {
                    bodyAlpha = 1;
                    inShowing = false;
                    LoadShareMaterial();
                }
            }
        }

        if (inDisappearing)
        {
            if (bodyAlpha > 0)
            {
                bodyAlpha -= (Time.deltaTime * bodyAlphaChangeSpeed);
                // Below zero the whole car is destroyed; Unity removes it at the end of the frame,
                // so the loop below still writes alpha 0.
                if (bodyAlpha < 0f)
                {
                    bodyAlpha = 0;
                    Destroy(gameObject);
                    inDisappearing = false;
                }
                for (int i = 0; i < bodyMeshRenders.Length; i++)
                {

                    bodyMeshRenders[i].material.SetFloat("_Alpha", bodyAlpha);
                }
            }
        }

        // A car lifted to 2 units or higher fades out; if it stays up more than 5 s in total it
        // stops driving with a long pause.
        if (transform.position.y >= 2.0f)
        {
            SetAlphaFrom1To0();
            keeptime += Time.deltaTime;
            if (keeptime > 5f)
            {
                iscanuse = false;
                reBacktime = 100000;
            }
        }
        // A car tipped more than 50° from upright for longer than recycleTime (10 s by default) is
        // returned through TrafficTest; any upright step resets the count.
        if (Vector3.Angle(Vector3.up, myTransfrom.up) > 50f)
        {
            recycleLeftTime += Time.deltaTime;
            if (recycleLeftTime > recycleTime)
            {
                TrafficTest.single.SetNoActive(gameObject);
            }
        }
        else
        {
            recycleLeftTime = 0;
        }

        if (keepDirectionLeftTime > 0)
        {
            keepDirectionLeftTime -= Time.deltaTime;
        }
        // Only the step where the countdown crosses zero re-enables driving; a countdown already
        // at or below zero does nothing.
        if (reBacktime > 0)
        {
            reBacktime -= Time.deltaTime;

            if (reBacktime <= 0)
            {
                iscanuse = true;
            }
        }


        // Cleared each step so that a hit on any one of the three rays below is enough to block.
        hasCarInF = false;
        // Half-angle in degrees within which a traffic-light trigger must face the same way as the
        // car to count.
        float angle = 45;
        Debug.DrawRay(myTransfrom.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(0, myTransfrom.up) * myTransfrom.forward * tightRayDistance, Color.white);
        Debug.DrawRay(myTransfrom.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(tightRayAngle, myTransfrom.up) * myTransfrom.forward * tightRayDistance, Color.white);
        Debug.DrawRay(myTransfrom.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(-tightRayAngle, myTransfrom.up) * myTransfrom.forward * tightRayDistance, Color.white);

        RaycastHit hit;
        // Centre ray. Hits on the named street pieces are ignored; a traffic-light trigger blocks
        // only if it faces within 45° of the car's heading and its light is red; any other hit
        // blocks.
        if (Physics.Raycast(transform.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(0, myTransfrom.up) * myTransfrom.forward, out hit, tightRayDistance, raycastLayers))//有遮挡
        {
            if (hit.collider.gameObject.name.Equals("Street_Straight"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Rectangle001"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Street_Straight_EnterTrigger"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("TrafficLightTrigger"))
            {
                float colliderAngle = Vector3.Angle(myTransfrom.forward, hit.collider.gameObject.transform.forward);

                // The light state lives on the trigger's parent; with no TrafficLightControl
                // there, the trigger never blocks.
                TrafficLightControl tlc = hit.collider.gameObject.transform.parent.gameObject.GetComponent<TrafficLightControl>();
                if (colliderAngle < angle && tlc != null && tlc.RedLightState == true)
                {
                    hasCarInF = true;
                }
            }
            else
            {
                hasCarInF = true;
            }
        }
        // Right-hand ray at +tightRayAngle, tested the same way.
        if (Physics.Raycast(myTransfrom.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(tightRayAngle, myTransfrom.up) * myTransfrom.forward, out hit, tightRayDistance, raycastLayers))//有遮挡
        {
            if (hit.collider.gameObject.name.Equals("Street_Straight"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Rectangle001"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Street_Straight_EnterTrigger"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("TrafficLightTrigger"))
            {
                float colliderAngle = Vector3.Angle(myTransfrom.forward, hit.collider.gameObject.transform.forward);

                TrafficLightControl tlc = hit.collider.gameObject.transform.parent.gameObject.GetComponent<TrafficLightControl>();
                if (colliderAngle < angle && tlc != null && tlc.RedLightState == true)
                {
                    hasCarInF = true;
                }
            }
            else
            {
                hasCarInF = true;
            }
        }
        // Left-hand ray at -tightRayAngle, tested the same way.
        if (Physics.Raycast(myTransfrom.TransformPoint(rayOrignPosition.transform.localPosition), Quaternion.AngleAxis(-tightRayAngle, myTransfrom.up) * myTransfrom.forward, out hit, tightRayDistance, raycastLayers))//有遮挡
        {
            if (hit.collider.gameObject.name.Equals("Street_Straight"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Rectangle001"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("Street_Straight_EnterTrigger"))
            {

            }
            else if (hit.collider.gameObject.name.Equals("TrafficLightTrigger"))
            {
                float colliderAngle = Vector3.Angle(myTransfrom.forward, hit.collider.gameObject.transform.forward);

                TrafficLightControl tlc = hit.collider.gameObject.transform.parent.gameObject.GetComponent<TrafficLightControl>();
                if (colliderAngle < angle && tlc != null && tlc.RedLightState == true)
                {
                    hasCarInF = true;
                }
            }
            else
            {
                hasCarInF = true;
            }
        }
        // Speed then eases toward maxSpeed when clear and toward 0 when blocked, even while
        // driving is paused.
        if (hasCarInF == true)
        {
            motoDir = 0;
        }
        else
        {
            motoDir = 1;
        }

        //动力
        speed = Mathf.MoveTowards(speed, maxSpeed * motoDir, detalSpeed * Time.deltaTime * 2);

        // While paused, speed still ramps but the car neither steers nor moves.
        if (iscanuse == false) return;
        if (trafficWay.Segments.Count == 0) return;
        distanceVector = nowTargetPosition - myTransfrom.position;

        // Driving restores a solid, physics-driven body each step.
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        // Heights are dropped, so a target above or below the car can still be reached.
        distance = Vector2.Distance(new Vector2(myTransfrom.position.x, myTransfrom.position.z), new Vector2(nowTargetPosition.x, nowTargetPosition.z));
        // Target in the car's local frame; positive x lies to the right.
        point = myTransfrom.InverseTransformPoint(nowTargetPosition);
        if (point.x > distance * scale)
        {
            angleDir = 1;
        }
        else if (point.x < -distance * scale)
        {
            angleDir = -1;
        }
        else
        {
            angleDir = 0;
        }


        // Turn rate is rotationSpeed × speed × 2 degrees per second, so a stopped car does not
        // turn; at 20 and speed 10 that is 400°/s, or 40°/s with a player car in the trigger at
        // the 0.1 scale.
        if (angleDir != 0)
        {
            if (carTargetTriggerCollider.Count > 0)
            {
                myTransfrom.Rotate(Vector3.up * angleDir * rotationSpeed * speed * carTargetTriggerSpeedScale * Time.deltaTime * 2);
            }
            else
            {
                myTransfrom.Rotate(Vector3.up * angleDir * rotationSpeed * speed * Time.deltaTime * 2);
            }
        }

        //距离计算
        if (distance <= minDistance)
        {

            minDistance = distance;
        }
        // Advances when within targetRange, or when the distance has grown 0.25 past the closest
        // approach, which catches a missed target: closest 3.0, now 3.3, so the car moves on.
        if (distance <= targetRange || distance > (minDistance + 0.25f))
        {

            nowTargetNumber++;

            // Past the last control point the index wraps to 0; road cars first ask for the next
            // spline.
            if (nowTargetNumber == trafficWay.ControlPoints.Count)
            {
                if (isParkingNpcAi == false)
                {
                    nowTrafficCube = nowTarget.GetComponent<CurvySplineSegment>().trafficCube;
                    if (nowTrafficCube == null)
                    {
                        Debug.Log(nowTarget.gameObject.name + " ->> now TrafficCube is Null! -->>" + nowTarget.parent.gameObject.name);
                    }
                    // At the end of the spline the junction cube chooses the next road; with no
                    // cube, or none returned, the car starts over on the same spline.
                    var canUseRoads = nowTrafficCube == null ? null : nowTrafficCube.ReturnCanUseRoad(trafficWay, currentRoadLaneState, false);
                    if (canUseRoads != null && canUseRoads.Count >= 1)
                        trafficWay = canUseRoads[UnityEngine.Random.Range(0, canUseRoads.Count * 100) % canUseRoads.Count];
                    nowTargetNumber = 0;
                }
                else
                {
                    nowTargetNumber = 0;
                }
            }
            // At index 0 a parking car fades out and keeps its current target, while a road car
            // aims at the first point of the possibly new spline, offset from the point just left.
            if (nowTargetNumber == 0)
            {
                if (isParkingNpcAi == true)
                {
                    SetAlphaFrom1To0();
                }
                else
                {
                    minDistance = Mathf.Infinity;
                    oldTargetPosition = nowTarget.position;
                    nowTarget = trafficWay.ControlPoints[nowTargetNumber].transform;
                    nowTargetPosition = nowTarget.position + Vector3.Cross(nowTarget.position - oldTargetPosition, Vector3.up).normalized * roadLaneOffset;
                }
            }
            else
            {
                // Normal advance: closest-approach tracking restarts and the car aims at the next
                // point, lane-shifted for road cars.
                minDistance = Mathf.Infinity;
                oldTargetPosition = nowTarget.position;
                nowTarget = trafficWay.ControlPoints[nowTargetNumber].transform;
                if (isParkingNpcAi == false)
                {
                    nowTargetPosition = nowTarget.position + Vector3.Cross(nowTarget.position - oldTargetPosition, Vector3.up).normalized * roadLaneOffset;
                }
                else
                {
                    nowTargetPosition = nowTarget.position;
                }
            }
        }

        //移动
        if (carTargetTriggerCollider.Count > 0)
        {
            // Forward movement is speed units per second along the car's heading, slowed by the
            // same scale while a player car is close.
            myTransfrom.Translate(myTransfrom.forward * speed * carTargetTriggerSpeedScale * Time.deltaTime, Space.World);
        }
        else
        {
            myTransfrom.Translate(myTransfrom.forward * speed * Time.deltaTime, Space.World);
        }
        Debug.DrawLine(myTransfrom.position + new Vector3(0, 1, 0), nowTargetPosition + new Vector3(0, 1, 0), Color.yellow);
    }

    /// <summary>
    /// Puts the car upright at ground height, keeps its yaw, and clears the pause countdown.
    /// </summary>
    public void ResetCar()
    {
        myTransfrom.position = new Vector3(myTransfrom.position.x, 0f, myTransfrom.position.z);
        myTransfrom.eulerAngles = new Vector3(0f, myTransfrom.eulerAngles.y, 0f);
        reBacktime = 0;
    }

    /// <summary>
    /// A hit with anything not on the Ground layer while driving pauses the car for recycleTime + 3
    /// s (13 s by default); a car tipped over for that whole pause is recycled at recycleTime
    /// first.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
            return;
        if (iscanuse)
        {
            reBacktime = recycleTime + 3;
            iscanuse = false;
        }
    }

    /// <summary>
    /// Records player and NPC car bodies (non-trigger colliders) entering this car's trigger;
    /// OnTriggerExit removes them.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
            {
                carTargetTriggerCollider.Add(other);
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("NpcCars"))
            {
                npcCarTriggerCollider.Add(other);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving the CameraCtrl volume recycles a road car or fades out a parking car; this check
        // runs before the trigger filter.
        if (other.gameObject.name == "CameraCtrl")
        {
            if (isParkingNpcAi == false)
            {
                TrafficTest.single.SetNoActive(gameObject);
            }
            else
            {
                SetAlphaFrom1To0();
            }
        }
        else
        if (!other.isTrigger)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
            {
                carTargetTriggerCollider.Remove(other);
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("NpcCars"))
            {
                npcCarTriggerCollider.Remove(other);
            }
        }
    }
}
