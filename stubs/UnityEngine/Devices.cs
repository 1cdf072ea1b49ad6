/*
 * Stand-in for the Unity 4 engine's devices and services: time, input, settings, cameras, plain
 * physics, renderers, sound, animation and particles, with only the members the game's scripts, the
 * scene stand-in and the example call. Where the engine would show or play something, one line is
 * written instead: sound NAME, animation NAME CLIP, particles NAME N, or a logged message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets these fields for one frame; Engine.Frame clears them at its end.
	public static class Input
	{
		public static bool mouseDown, mouseUp;
		public static KeyCode? keyUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
		internal static void Clear() {
			mouseDown = mouseUp = false;
			keyUp = null;
			touches = new Touch[0];
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Resources
	{
		// Nothing is loaded from disk here, so there is nothing to free.
		public static void UnloadUnusedAssets() { }
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.white;
	}

	// Ints kept as KEY=VALUE lines in playerprefs.txt in the working folder.
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values {
			get {
				if (values == null)
					values = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll() { Values.Clear(); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public enum DepthTextureMode { None, Depth }

	// Screen points are pixels of a fixed 800 x 480 screen, (0, 0) at the bottom left.
	public class Camera : Behaviour
	{
		public const float screenWidth = 800f, screenHeight = 480f;
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f;
		public Color backgroundColor;
		public DepthTextureMode depthTextureMode;
		public float aspect { get { return screenWidth / screenHeight; } }
		public static Camera main {
			get { return Engine.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		// z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float halfHeight = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3((p.x / screenWidth * 2f - 1f) * halfHeight * aspect, (p.y / screenHeight * 2f - 1f) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f));
			return new Ray { origin = orthographic ? origin : transform.position, direction = (ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - origin).normalized };
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}
	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		// Against the boxes of enabled colliders, each size wide about its object's position.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Engine.LiveComponents().OfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)) {
				float near = 0f, far = distance;
				Vector3 center = c.transform.position;
				float[] o = { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z }, half = { c.size.x / 2f, c.size.y / 2f, c.size.z / 2f };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(d[i]) < 1E-06f) {
						if (Math.Abs(o[i]) > half[i])
							far = -1f;
						continue;
					}
					float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { transform = c.transform, distance = near };
			}
			return hit.transform != null;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// Plain bodies: no gravity and no contact detection; Engine.Frame moves a body that is not
	// kinematic by its velocity. Force and Acceleration act for one 0.02 s physics step.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1f;

		Vector3 Change(Vector3 force, ForceMode mode) {
			if (isKinematic)
				return Vector3.zero;
			switch (mode) {
				case ForceMode.Impulse: return force / mass;
				case ForceMode.VelocityChange: return force;
				case ForceMode.Acceleration: return force * 0.02f;
				default: return force * 0.02f / mass;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * new Vector3(x, y, z), mode); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
		// The body this collider moves with: its own object's, else the nearest parent's.
		public Rigidbody rigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class SpriteRenderer : Renderer { }
	public class TextMesh : Component
	{
		public string text = "";
	}
	public class Projector : Behaviour
	{
		public float orthographicSize;
	}

	public class ParticleSystem : Component
	{
		public void Emit(int count) { Console.WriteLine("particles " + name + " " + count); }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Console.WriteLine("sound " + name); }
		public void PlayOneShot(AudioClip clip) { Play(); }
	}

	public class AnimationClip : Object { }
	public class AnimationState
	{
		public float speed = 1f, normalizedTime;
	}
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string clipName] {
			get {
				if (!states.ContainsKey(clipName))
					states[clipName] = new AnimationState();
				return states[clipName];
			}
		}
		public void Play() { Play(clip.name); }
		public void Play(string clipName) { Console.WriteLine("animation " + name + " " + clipName); }
	}
	public class Animator : Behaviour { }
}
