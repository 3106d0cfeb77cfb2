// A stand-in for Unity: the scene, its objects and components, and the player loop, all in memory.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		bool destroyed;

		public static void Destroy(Object obj) {
			// The stub destroys at once; Unity delays destruction until after the current update
			// loop.
			obj.destroyed = true;
			if (obj is GameObject go) {
				GameObject.scene.Remove(go);
				foreach (Component component in go.components)
					component.destroyed = true;
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
		}

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; } = new Transform();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// There is no parenting: the local rotation is the rotation.
	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation { get { return rotation; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		// Euler degrees, in local space.
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	// The host's call: one frame of Unity's player loop over the active objects.
	public static class PlayerLoop {
		public static void Frame() {
			List<MonoBehaviour> live = GameObject.scene.Where(o => o.activeSelf)
				.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started).ToList()) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			// No other messages are sent, so Awake, OnEnable, LateUpdate and the disable callbacks
			// that Unity sends never run, and OnAnimatorIK goes to every behaviour rather than
			// only to those beside an Animator with IK enabled.
			foreach (string message in new[] { "FixedUpdate", "Update", "OnAnimatorIK" })
				foreach (MonoBehaviour behaviour in live)
					Call(behaviour, message);
		}

		static void Call(MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && behaviour && behaviour.gameObject.activeSelf)
				method.Invoke(behaviour, null);
		}
	}
}
