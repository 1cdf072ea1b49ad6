/*
 * Stand-in for the Unity 4 engine's object model (not the engine itself): objects, game objects,
 * components, the transform hierarchy and behaviours, with only the members the game's scripts, the
 * scene stand-in and the example call. Engine.Load and Engine.Frame do the host's part of a frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// This gives the bare name, whereas Unity's Object.ToString adds the type in parentheses,
		/// so the host prints names without types.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (!ReferenceEquals(obj, null))
				Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.LiveComponents().OfType<T>().ToArray();
		}

		/// <summary>
		/// Only a GameObject original is handled here, whereas Unity can also clone a component
		/// passed alone. Each component is copied by a shallow memberwise clone that includes
		/// private fields, so reference fields other than engine objects and arrays of them stay
		/// shared with the original; Unity instead copies through serialization.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						if (value is Object o && map.ContainsKey(o))
							f.SetValue(c, map[o]);
						else if (value is Object[] list) {
							Array mapped = Array.CreateInstance(list.GetType().GetElementType(), list.Length);
							for (int i = 0; i < list.Length; i++)
								mapped.SetValue(!ReferenceEquals(list[i], null) && map.ContainsKey(list[i]) ? map[list[i]] : list[i], i);
							f.SetValue(c, mapped);
						}
					}
				}
			}
			Engine.Wake(copy);
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParentLocal(parent);
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseCloneComponent();
				if (clone is Behaviour b)
					b.awoken = b.started = false;
				if (clone is Animation a)
					a.states = new Dictionary<string, AnimationState>();
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyHierarchy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// A GameObject here has no active flag or SetActive, so every object that is not a prefab
	/// counts as active for finds, updates and FindObjectsOfType, unlike Unity, where inactive
	/// objects are skipped.
	/// </summary>
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name) {
			this.name = name;
			Component t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.world.Add(this);
		}

		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			GameObject found = Engine.world.FirstOrDefault(g => !g.prefab && g.name == path[0]);
			for (int i = 1; i < path.Length && found != null; i++) {
				Transform child = found.transform.FindChild(path[i]);
				found = child == null ? null : child.gameObject;
			}
			return found;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.world.Where(g => !g.prefab && g.tag == tag).ToArray();
		}

		public T GetComponent<T>() where T : class {
			return components.FirstOrDefault(c => c is T && !c.destroyed) as T;
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType.IsArray && f.GetValue(c) == null)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			if (Engine.loaded && !prefab)
				Engine.Wake(this);
			return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo m = Engine.FindMethod(b.GetType(), methodName, value);
				if (m != null && !b.destroyed) {
					received = true;
					Engine.Call(b, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		internal object MemberwiseCloneComponent() { return MemberwiseClone(); }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class {
			var found = new List<T>();
			Engine.Descend(transform, t => found.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>()));
			return found.ToArray();
		}
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParentLocal(Transform value) {
			if (!ReferenceEquals(parentTransform, null))
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (!ReferenceEquals(value, null))
				value.children.Add(this);
		}
		public Vector3 position {
			// Parent scale is not applied: the world position is the parent's position plus its
			// rotated local offset, unlike Unity, which also scales the offset by the parent's
			// lossy scale.
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation {
			get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here only gates Start, Update and LateUpdate and calls no OnEnable or
		/// OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Pending { owner = this, name = methodName, time = Time.time + time });
		}
		public void StartCoroutine(string methodName) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, null);
			var c = new Engine.Pending { owner = this, name = methodName, routine = (IEnumerator)m.Invoke(this, null) };
			Engine.coroutines.Add(c);
			Engine.Step(c);
		}
		public void StopCoroutine(string methodName) {
			Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The host's side of the engine: loads the scene, wakes it and runs frames.
	public static class Engine
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator routine;
			internal float time;
			internal int frame;
		}
		internal static List<GameObject> world = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Pending> invokes = new List<Pending>(), coroutines = new List<Pending>();
		internal static bool loaded;
		static int frameCount;

		// Builds the scene with buildScene, then wakes every behaviour, as the engine does on loading.
		public static void Load(Action buildScene) {
			world.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			loaded = false;
			frameCount = 0;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			RenderSettings.fogColor = Color.white;
			buildScene();
			loaded = true;
			foreach (GameObject g in world.ToList())
				Wake(g);
		}

		// Marks a built hierarchy as a prefab: kept out of the scene until instantiated.
		public static void Prefab(GameObject root) {
			Descend(root.transform, t => t.gameObject.prefab = true);
		}

		public static void Frame(float dt) {
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled).ToList()) {
				b.started = true;
				CallByName(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.enabled).ToList())
				if (!b.destroyed)
					CallByName(b, "Update");
			foreach (Pending c in coroutines.ToList())
				if (coroutines.Contains(c) && c.frame != frameCount && c.time <= Time.time)
					Step(c);
			foreach (Pending i in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(i);
				if (!i.owner.destroyed)
					CallByName(i.owner, i.name);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.enabled).ToList())
				if (!b.destroyed)
					CallByName(b, "LateUpdate");
			foreach (var d in pendingDestroys.Where(d => d.Value <= Time.time).ToList()) {
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			// Bodies only move by their velocity once LateUpdate is done. Gravity, drag, spin and
			// collision detection are not applied, so unlike Unity, no OnCollisionEnter or
			// OnTriggerEnter is raised unless the host sends one.
			foreach (Rigidbody r in LiveComponents().OfType<Rigidbody>())
				if (!r.isKinematic)
					r.transform.position += r.velocity * Time.deltaTime;
			Input.Clear();
		}

		internal static IEnumerable<Component> LiveComponents() {
			return world.Where(g => !g.prefab).SelectMany(g => g.components);
		}
		static IEnumerable<MonoBehaviour> Behaviours() { return LiveComponents().OfType<MonoBehaviour>(); }

		internal static void Wake(GameObject root) {
			var found = new List<MonoBehaviour>();
			Descend(root.transform, t => found.AddRange(t.gameObject.components.OfType<MonoBehaviour>()));
			foreach (MonoBehaviour b in found.Where(b => !b.awoken)) {
				b.awoken = true;
				CallByName(b, "Awake");
			}
		}

		internal static void Descend(Transform t, Action<Transform> visit) {
			visit(t);
			foreach (Transform child in t.children.ToList())
				Descend(child, visit);
		}

		internal static void Step(Pending c) {
			bool running;
			try {
				running = c.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				running = false;
			}
			if (!running) {
				coroutines.Remove(c);
				return;
			}
			c.frame = frameCount;
			c.time = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed)
				return;
			if (obj is GameObject g) {
				g.transform.SetParentLocal(null);
				Descend(g.transform, t => {
					t.gameObject.destroyed = true;
					t.gameObject.components.ForEach(c => c.destroyed = true);
				});
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			world.RemoveAll(o => o.destroyed);
			coroutines.RemoveAll(r => r.owner.destroyed);
		}

		internal static MethodInfo FindMethod(Type type, string name, object value) {
			for (; type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] p = m.GetParameters();
					if (m.Name == name && (p.Length == 0 || (p.Length == 1 && (value == null || p[0].ParameterType.IsInstanceOfType(value)))))
						return m;
				}
			}
			return null;
		}

		static void CallByName(MonoBehaviour b, string name) {
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null)
				Call(b, m, null);
		}

		// A script's exception is written out and the frame goes on, as in the engine.
		internal static void Call(MonoBehaviour b, MethodInfo m, object value) {
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}
		static void Report(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}
	}
}
