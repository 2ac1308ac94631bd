// Stand-in for the game engine (UnityEngine, not here): the built-in components. Physics is not
// simulated and nothing is rendered or heard: bodies, colliders, cameras, audio and animation hold the
// values the game gives them so that a host can read what the game did. Ray casts answer from the
// enabled box colliders in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public struct Plane
	{
		Vector3 normal; float distance;
		public void SetNormalAndPosition(Vector3 inNormal, Vector3 point) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, point); }
		public bool Raycast(Ray ray, out float enter)
		{
			float d = Vector3.Dot(ray.direction, normal), n = -Vector3.Dot(ray.origin, normal) - distance;
			enter = Mathf.Approximately(d, 0) ? 0 : n / d;
			return enter > 0;
		}
	}

	public struct LayerMask
	{
		// The engine's own layers, then the project's named layers (its layer settings).
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "PlayerCar", "NpcCars", "NPC", "Ground" };
		public static int NameToLayer(string name) => Array.IndexOf(names, name);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default(RaycastHit); bool found = false;
			foreach (var box in EngineHost.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components).OfType<BoxCollider>())
				if (box.Raycast(ray, out var h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			return found;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		/// <summary>Only box colliders answer rays; other shapes never report a hit.</summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public PhysicMaterial material = new PhysicMaterial();
		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default(RaycastHit);
			if (!enabled || !gameObject.activeInHierarchy) return false;
			// The ray in the box's own space, where the box is axis-aligned; distances are measured back in the world.
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size / 2, max = center + size / 2;
			// A ray that starts inside the box does not hit it, as in the engine.
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
				float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b)); far = Math.Min(far, Math.Max(a, b));
				if (near > far) return false;
			}
			if (near < 0) return false;
			Vector3 point = transform.TransformPoint(o + d * near);
			float dist = Vector3.Distance(ray.origin, point);
			if (dist > maxDistance) return false;
			hit = new RaycastHit { point = point, distance = dist, collider = this };
			return true;
		}
	}
	public class PhysicMaterial : Object { public float dynamicFriction = 0.6f; }
	public class ConstantForce : Behaviour { public Vector3 force; }

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle;
		/// <summary>Without a physics engine the wheel turns only as fast as the host says.</summary>
		public float rpm { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1;
		public bool isKinematic;
	}

	public class Collision
	{
		public GameObject gameObject { get; set; }
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; set; } = true;
		/// <summary>
		/// Unlike the engine's SimpleMove, which also applies gravity and stops at colliders, this
		/// one only drops y and moves at the given speed for one frame's time.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			velocity = new Vector3(speed.x, 0, speed.z);
			transform.position += velocity * Time.deltaTime;
			return isGrounded;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; floats = new Dictionary<string, float>(source.floats); }
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
	}
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared = new Material();
		[NonSerialized] Material own;
		/// <summary>The renderer's own copy of its shared material, made at first use, as the engine does.</summary>
		public Material material { get { return own ?? (own = shared == null ? null : new Material(shared)); } set { shared = own = value; } }
		public Material sharedMaterial { get { return own ?? shared; } set { shared = value; own = null; } }
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, farClipPlane = 1000, orthographicSize = 5, aspect = 16f / 9f;
		public bool orthographic;
		public float[] layerCullDistances = new float[32];
		public float pixelWidth = 1280, pixelHeight = 720;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => EngineHost.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled);
		/// <summary>Nothing renders here, so the current camera is the main one.</summary>
		public static Camera current => main;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float h = orthographic ? orthographicSize : v.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3((v.x / (h * aspect) + 1) / 2 * pixelWidth, (v.y / h + 1) / 2 * pixelHeight, v.z);
		}
		/// <summary>The world point at distance s.z in front of the camera under screen point s.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var r = ScreenPointToRay(s);
			return orthographic ? r.origin + transform.forward * s.z : r.origin + r.direction * (s.z / Vector3.Dot(r.direction, transform.forward));
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			float t = orthographic ? 0 : Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (s.x / pixelWidth * 2 - 1), y = (s.y / pixelHeight * 2 - 1);
			if (orthographic) return new Ray(transform.TransformPoint(new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0)), transform.forward);
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x * t * aspect, y * t, 1)));
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
	public static class StaticBatchingUtility { public static void Combine(GameObject root) { } }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, even without a clip; in the engine it turns false when
		/// a non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float posWeight, float rotWeight)> ik = new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) { var g = IK(goal); g.posWeight = w; ik[goal] = g; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float w) { var g = IK(goal); g.rotWeight = w; ik[goal] = g; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { var g = IK(goal); g.pos = p; ik[goal] = g; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion r) { var g = IK(goal); g.rot = r; ik[goal] = g; }
		public float GetIKPositionWeight(AvatarIKGoal goal) => IK(goal).posWeight;
		public Vector3 GetIKPosition(AvatarIKGoal goal) => IK(goal).pos;
		(Vector3 pos, Quaternion rot, float posWeight, float rotWeight) IK(AvatarIKGoal goal) => ik.TryGetValue(goal, out var g) ? g : (Vector3.zero, Quaternion.identity, 0f, 0f);
	}

	public enum WrapMode { Loop = 2 }
	public class AnimationState
	{
		public float weight, normalizedTime;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
	}
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// An unknown name gives a new state here; the engine's indexer gives null.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		/// <summary>
		/// Play returns true for any name here; the engine returns false when no clip has that
		/// name.
		/// </summary>
		public bool Play(string name) { foreach (var s in states.Values) { s.enabled = false; s.weight = 0; } var st = this[name]; st.enabled = true; st.weight = 1; return true; }
		/// <summary>
		/// Blend sets the weight at once and ignores fadeLength; the engine fades over that time.
		/// </summary>
		public void Blend(string name, float targetWeight = 1, float fadeLength = 0.3f) { var st = this[name]; st.enabled = true; st.weight = targetWeight; }
		public void SyncLayer(int layer) { }
		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
	}
}
