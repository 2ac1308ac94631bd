/*
 * Tests NPC traffic. Traffic builds the manager with a spawn-point prefab, one car prefab and a
 * trigger box that stands in for the camera. City adds a four-way junction of eight straight
 * two-point roads, tied to a TrafficCube. Tests advance time, send trigger messages with Enter,
 * and check spawn points, car lists, routes, lights and effects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Lane = RoadData.RoadLaneState;

public class TrafficTests : GameTest
{
	/// <summary>
	/// Sides and Dirs run in parallel: index k/2 picks both the side name and its direction, with
	/// up pointing to +z.
	/// </summary>
	static readonly string[] Sides = { "up", "right", "down", "left" };
	static readonly Vector3[] Dirs = { Vector3.forward, Vector3.right, Vector3.back, Vector3.left };
	TrafficTest tt;
	TrafficCube cube;
	GameObject cam;

	static GameObject Child(GameObject parent, string name, Vector3 pos, params System.Type[] types)
	{
		var g = Make(name, types);
		g.transform.parent = parent.transform;
		g.transform.position = pos;
		return g;
	}

	static CurvySpline Road(GameObject parent, string name, params Vector3[] points)
	{
		var r = Child(parent, name, Vector3.zero, typeof(CurvySpline));
		foreach (var p in points) Child(r, "CP", p, typeof(CurvySplineSegment));
		return r.GetComponent<CurvySpline>();
	}

	/// <summary>
	/// Cars sit on layer 9 and raycast only layer 9, so they see other cars, the truck and light
	/// triggers. Parked is the default; the spawn prefab uses false.
	/// </summary>
	static NpcCarAI Car(bool parked = true)
	{
		var c = Make("Taxi", typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(NpcCarAI));
		c.layer = 9;
		var ai = c.GetComponent<NpcCarAI>();
		ai.rayOrignPosition = Child(c, "RayOrigin", new Vector3(0, 0.5f, 1.5f));
		ai.raycastLayers = 1 << 9;
		ai.isParkingNpcAi = parked;
		return ai;
	}

	// The traffic manager with its spawn point and car prefabs, as the scene held it.
	void Traffic(System.Func<GameObject, IEnumerable<CurvySpline>> roads)
	{
		tt = Make("Traffic", typeof(TrafficTest)).GetComponent<TrafficTest>();
		var point = Make("MakePoint", typeof(BoxCollider), typeof(CarMakerPoint));
		point.GetComponent<BoxCollider>().isTrigger = true;
		// Layer 2 is Unity's Ignore Raycast layer.
		point.layer = 2;
		EngineHost.RegisterPrefab("MakePoint", tt.makeCarPoint = point);
		tt.car = new[] { Car(false).gameObject };
		EngineHost.RegisterPrefab("Taxi", tt.car[0]);
		tt.roads = roads(tt.gameObject).ToList();
		tt.trafficCubes = new List<TrafficCube>();
		tt.carList = new List<NpcCarAI>();
		tt.nousecar = new List<GameObject>();
		tt.makeList = new List<CarMakerPoint>();
		// Enter sends this trigger box's collider to spawn points and cars as if the camera passed
		// them.
		cam = Make("CameraCtrl", typeof(BoxCollider));
		cam.GetComponent<Collider>().isTrigger = true;
	}

	// A junction at the origin; each side has an IN road ending 10 m out and an OUT road starting
	// there, len long, 2 m either side of the centre line; the road tools wired them as the scene saved.
	void City(float len = 70)
	{
		EngineHost.BuildScene(() =>
		{
			Traffic(t => Enumerable.Range(0, 8).Select(k =>
			{
				// For k=0 (up_in), d is (0,0,1) and l is (-2,0,0), giving a road from (-2,0,80) to
				// (-2,0,10) toward the junction. For k=1 (up_out), l is (2,0,0) and the road runs
				// from (2,0,10) outward.
				Vector3 d = Dirs[k / 2], l = new Vector3(d.z, 0, -d.x) * (k % 2 == 0 ? -2 : 2);
				return k % 2 == 0 ? Road(t, Sides[k / 2] + "_in", d * (10 + len) + l, d * 10 + l) : Road(t, Sides[k / 2] + "_out", d * 10 + l, d * (10 + len) + l);
			}));
			cube = Child(tt.gameObject, "Cross", Vector3.zero, typeof(TrafficCube)).GetComponent<TrafficCube>();
			tt.trafficCubes.Add(cube);
			var sides = new[] { cube.up, cube.right, cube.down, cube.left };
			foreach (var r in tt.roads)
			{
				bool isIn = r.name.EndsWith("_in");
				// A RoadData goes at the junction end of each road, which is the last point of an
				// IN road and the first of an OUT road. It is filed under its side by the name
				// prefix.
				var end = isIn ? r.LastVisibleControlPoint : r.FirstVisibleControlPoint;
				sides[System.Array.IndexOf(Sides, r.name.Split('_')[0])].Add(Child(cube.gameObject, r.name, end.Position, typeof(RoadData)).GetComponent<RoadData>());
			}
			tt.SetTrafficCubeRoads();
		});
	}

	CurvySpline R(string name) => tt.roads.First(r => r.name == name);

	static void Enter(Component at, GameObject other, string message = "OnTriggerEnter") => at.SendMessage(message, other.GetComponent<Collider>());

	/// <summary>
	/// The lamps are red, green and yellow at indices 0, 1 and 2. Times are given per lamp. The
	/// trigger sits on layer 9 so cars' raycasts stop at it.
	/// </summary>
	static GameObject Light(int[] times, int start, float offset, Vector3 pos)
	{
		var l = Make("Light", typeof(TrafficLightControl));
		l.transform.position = pos;
		var tlc = l.GetComponent<TrafficLightControl>();
		tlc.lights = new[] { "red", "green", "yellow" }.Select(s => Child(l, s, pos)).ToArray();
		tlc.lightTimes = times;
		tlc.currentLightIndex = start;
		tlc.initTimeOffset = offset;
		var trigger = Child(l, "TrafficLightTrigger", pos, typeof(BoxCollider));
		trigger.layer = 9;
		trigger.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
		return l;
	}

	[Fact]
	public void J22_Spawning()
	{
		City();
		tt.maxCars = 1;
		tt.chance = 1;
		EngineHost.Advance(0.2f);
		var points = tt.makeList;
		// Two points fit on each 70 m road, at 0 and 30 m: 80 and 50 on up_in. Eight roads give 16
		// points.
		Assert.Equal(16, points.Count);
		Assert.Equal(new Vector3(-2, 0, 80), points[0].transform.position);
		Assert.Equal(new Vector3(-2, 0, 50), points[1].transform.position);
		Assert.Equal("1", points[1].name);
		Enter(points[0], cam);
		var car = Assert.Single(tt.carList);
		Assert.True(car.gameObject.activeSelf);
		Assert.Equal(points[0].transform.position, car.transform.position);
		Assert.Same(R("up_in"), car.trafficWay);
		EngineHost.Advance(0.5f);
		// A second point adds nothing because maxCars is 1.
		Enter(points[1], cam);
		Assert.Single(tt.carList);
		// A car leaving the camera box is deactivated. When its point is left and re-entered, the
		// same car is taken back off nousecar and placed at point 1.
		Enter(car, cam, "OnTriggerExit");
		Assert.False(car.gameObject.activeSelf);
		EngineHost.Step();
		Enter(points[1], cam, "OnTriggerExit");
		Enter(points[1], cam);
		Assert.Same(car, Assert.Single(tt.carList));
		Assert.Empty(tt.nousecar);
		Assert.True(car.gameObject.activeSelf);
		Assert.Equal(points[1].transform.position, car.transform.position);
		EngineHost.Advance(0.5f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(100, 0, 3)]
	[InlineData(30, 0, 0)]
	[InlineData(100, 0.5f, 0)]
	public void SpawnPointsOnlyWhereAFullIntervalFitsNearTheGround(float length, float y, int expected)
	{
		EngineHost.BuildScene(() => Traffic(t => new[] { Road(t, "road", new Vector3(0, y, 0), new Vector3(0, y, length)) }));
		EngineHost.Advance(0.2f);
		// The spacing is 30 m. A 100 m road holds points at 0, 30 and 60, a 30 m road holds none,
		// and a road lifted 0.5 m holds none.
		Assert.Equal(Enumerable.Range(0, expected).Select(i => i * 30f), tt.makeList.Select(p => p.transform.position.z));
	}

	[Fact]
	public void SpawnsOnlyOnChanceFromAnEmptyPointThatMayMake()
	{
		City();
		EngineHost.Advance(0.2f);
		tt.chance = 0;
		// None of three tries spawns: chance 0, a point already holding a parked car, and point 4
		// after CreatPoliceCar(4).
		Enter(tt.makeList[0], cam);
		tt.chance = 1;
		Enter(tt.makeList[2], Car().gameObject);
		Enter(tt.makeList[2], cam);
		tt.CreatPoliceCar(4);
		Enter(tt.makeList[4], cam);
		Assert.Empty(tt.carList);
	}

	[Fact]
	public void J23_Junctions()
	{
		City();
		foreach (var rd in cube.up.Concat(cube.right).Concat(cube.down).Concat(cube.left))
		{
			Assert.Equal(rd.name, rd.road.name);
			Assert.Equal(rd.name.EndsWith("_in") ? RoadData.RoadType.IN : RoadData.RoadType.OUT, rd.roadType);
		}
		// Only the junction end of each road points back to the cube; the far end is null.
		Assert.Same(cube, R("down_in").LastVisibleControlPoint.trafficCube);
		Assert.Null(R("down_in").FirstVisibleControlPoint.trafficCube);
		Assert.Same(cube, R("up_out").FirstVisibleControlPoint.trafficCube);
		// Splitting at 40 m inserts one point 40 m from each road's start: 50 on up_out and 40 on
		// up_in.
		tt.maxStraighDistance = 40;
		tt.CheckMaxStraightDistance();
		Assert.Equal(new[] { 10f, 50f, 80f }, R("up_out").ControlPoints.Select(c => c.Position.z));
		Assert.Equal(new[] { 80f, 40f, 10f }, R("up_in").ControlPoints.Select(c => c.Position.z));
		var hidden = R("left_out").gameObject;
		hidden.SetActive(false);
		// RefreshRoadList drops the inactive road and leaves the list in name order. AddToRoadList
		// then appends the re-activated road at the end.
		tt.RefreshRoadList();
		Assert.Equal("down_in down_out left_in right_in right_out up_in up_out", string.Join(" ", tt.roads.Select(r => r.name)));
		hidden.SetActive(true);
		tt.AddToRoadList();
		Assert.Equal("left_out", tt.roads[7].name);
		EngineHost.Step();
		Assert.Equal("Cross0", cube.name);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData("down_in", Lane.middleLane, false, "up_out right_out left_out up_out")]
	[InlineData("down_in", Lane.RightLane, false, "up_out right_out")]
	[InlineData("down_in", Lane.LeftLane, false, "up_out left_out")]
	[InlineData("down_in", Lane.RightLane, true, "right_out")]
	[InlineData("down_in", Lane.LeftLane, true, "")]
	[InlineData("left_in", Lane.middleLane, false, "right_out down_out up_out right_out")]
	public void ExitsByLaneAndSideAreOutRoads(string from, Lane lane, bool red, string exits)
	{
		City();
		Assert.Equal(exits, string.Join(" ", cube.ReturnCanUseRoad(R(from), lane, red).Select(r => r.name)));
	}

	[Fact]
	public void J24_NpcDriving()
	{
		City();
		GameObject truck = null, light = null;
		EngineHost.BuildScene(() =>
		{
			truck = Make("Truck", typeof(BoxCollider));
			truck.layer = 9;
			truck.transform.position = new Vector3(2, 0.5f, -40);
			// The truck and light sit at x 2 on down_in. The car from point 9, 30 m along that
			// road at z -50, first stops behind the truck. It then waits at the red light, which
			// the light test shows lasting twice the listed time.
			light = Light(new[] { 3, 1, 1 }, 0, 0, new Vector3(2, 0.5f, -15));
		});
		tt.chance = 1;
		EngineHost.Advance(0.2f);
		Enter(tt.makeList[9], cam);
		var car = tt.carList[0];
		var r = car.GetComponent<MeshRenderer>();
		var shared = tt.car[0].GetComponent<MeshRenderer>().sharedMaterial;
		// A spawned car starts invisible on its own material copy. Once faded in, it shares the
		// prefab's material again.
		Assert.Equal(0, r.material.GetFloat("_Alpha"));
		Assert.NotSame(shared, r.sharedMaterial);
		EngineHost.Advance(1.2f);
		var stopped = car.transform.position;
		Assert.InRange(stopped.z, -49, -44);
		Assert.Equal(0, car.speed);
		Assert.Equal(1, car.bodyAlpha);
		Assert.Same(shared, r.sharedMaterial);
		Object.Destroy(truck);
		EngineHost.Advance(2.5f);
		Assert.InRange(car.transform.position.z, -36, -30);
		Assert.Equal(0, car.speed);
		Assert.True(light.GetComponent<TrafficLightControl>().RedLightState);
		EngineHost.Advance(3f);
		Assert.Equal(10, car.speed);
		// After turning it follows an OUT road aimed at its last point, and eight more seconds
		// leave it on that road.
		EngineHost.Advance(4.5f);
		Assert.Contains(car.trafficWay.name, new[] { "up_out", "right_out", "left_out" });
		Assert.Same(car.trafficWay.LastVisibleControlPoint.transform, car.nowTarget);
		var way = car.trafficWay;
		EngineHost.Advance(8);
		Assert.Same(way, car.trafficWay);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ParkedCarWaitsForThePlayerThenFadesOutAtItsEnd()
	{
		NpcCarAI car = null;
		GameObject trigger = null, walker = null, part = null;
		EngineHost.BuildScene(() =>
		{
			car = Car();
			car.trafficWay = Road(Make("Bay"), "Exit", Vector3.zero, new Vector3(0, 0, 10));
			trigger = Make("ParkingTrigger", typeof(BoxCollider), typeof(NpcCarParkingTrigger));
			trigger.GetComponent<NpcCarParkingTrigger>().npcCar = car;
			walker = Make("Walker", typeof(Rigidbody), typeof(BoxCollider));
			walker.layer = 10;
			var player = Make("Player", typeof(Rigidbody));
			player.layer = 8;
			part = Child(player, "Body", Vector3.zero, typeof(BoxCollider));
		});
		EngineHost.Advance(1);
		// A walker on layer 10 leaves the parked car still. A collider on a child of the layer-8
		// body starts it down Exit, and it is then faded out and destroyed; Unity's == null is
		// true for destroyed objects.
		Enter(trigger.transform, walker);
		EngineHost.Advance(1);
		Assert.Equal(Vector3.zero, car.transform.position);
		Enter(trigger.transform, part);
		EngineHost.Advance(1);
		Assert.True(car.transform.position.z > 5);
		Assert.True(car.inDisappearing || car == null);
		EngineHost.Advance(1.5f);
		Assert.True(car == null);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LightCycleRunsDoubledTimes()
	{
		GameObject l = null;
		EngineHost.BuildScene(() => l = Light(new[] { 3, 1, 2 }, 1, 0.5f, Vector3.zero));
		var tlc = l.GetComponent<TrafficLightControl>();
		// With times 3, 1, 2 starting on green, the first switch comes at 3 s. Yellow then lasts 4
		// s and red 6 s, twice the listed 2 and 3.
		foreach (var (at, index) in new[] { (2.9f, 1), (3.1f, 2), (6.9f, 2), (7.1f, 0), (12.9f, 0), (13.1f, 1) })
		{
			EngineHost.Advance(at - Time.time);
			Assert.Equal(index, tlc.currentLightIndex);
			Assert.Equal(new[] { index == 0, index == 1, index == 2 }, tlc.lights.Select(g => g.activeSelf));
			Assert.Equal(index == 0, tlc.RedLightState);
		}
	}

	[Fact]
	public void CarEffects()
	{
		GameObject body = null;
		var meshes = new[] { new Mesh(), new Mesh(), new Mesh() };
		EngineHost.BuildScene(() =>
		{
			body = Make("Body", typeof(MeshRenderer), typeof(MeshFilter), typeof(ChangeColor), typeof(IsInCamera), typeof(NPCDetect));
			body.GetComponent<ChangeColor>().carHitMesh = meshes;
		});
		EngineHost.Step();
		var cc = body.GetComponent<ChangeColor>();
		var r = body.GetComponent<MeshRenderer>();
		// SetHurt(0.6) picks the middle hit mesh and sets _a to 0.6.
		cc.SetHurt(0.6f);
		Assert.Same(meshes[1], body.GetComponent<MeshFilter>().mesh);
		Assert.Equal(0.6f, r.material.GetFloat("_a"));
		cc.HitEffect();
		Assert.Equal(1, r.material.GetFloat("_white"));
		// ReSetEffect clears the white flash within 0.14 s and hides the body. Within two seconds
		// the body shows again and ChangeToHit is no longer pending.
		cc.ReSetEffect();
		EngineHost.Advance(0.14f);
		Assert.Equal(0, r.material.GetFloat("_white"));
		Assert.False(r.enabled);
		EngineHost.Advance(2);
		Assert.True(r.enabled);
		Assert.False(cc.IsInvoking("ChangeToHit"));
		// isRendering holds only for the step after OnWillRenderObject.
		body.SendMessage("OnWillRenderObject");
		EngineHost.Step();
		Assert.True(body.GetComponent<IsInCamera>().isRendering);
		EngineHost.Step();
		Assert.False(body.GetComponent<IsInCamera>().isRendering);
		var npc = Make("Walker", typeof(BoxCollider));
		npc.layer = 10;
		Enter(body.transform, npc);
		// NPCDetect counts the layer-10 walker but not a car, and exiting takes the count back to
		// 0.
		Enter(body.transform, Car().gameObject);
		Assert.Equal(1, body.GetComponent<NPCDetect>().hasNpc);
		Enter(body.transform, npc, "OnTriggerExit");
		Assert.Equal(0, body.GetComponent<NPCDetect>().hasNpc);
		Assert.Empty(EngineHost.Exceptions);
	}
}
