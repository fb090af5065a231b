// Stand-in for the Unity engine's objects, components and behaviours, with its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool kept;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject original works here, children are not cloned and rotation is
			// ignored; Unity clones any Object with its hierarchy.
			GameObject from = (GameObject)original, to = new GameObject(from.name + "(Clone)");
			to.tag = from.tag;
			to.transform.localScale = from.transform.localScale;
			to.transform.position = position;
			foreach (Component c in from.components) {
				if (c is Transform) continue;
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = to;
				copy.name = to.name;
				Renderer r = copy as Renderer;
				if (r != null) r.material = new Material { color = r.material.color, mainTexture = r.material.mainTexture };
				to.components.Add(copy);
			}
			return to;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; as in Unity it goes at the frame's end, with
		/// its children.
		/// </summary>
		public static void Destroy(Object obj) { ((GameObject)obj).destroyed = true; }
		public static void DontDestroyOnLoad(Object target) { target.kept = true; }
	}

	public class GameObject : Object {
		// The loaded scene: the host builds into it and lists it.
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		// True when this object or one of its parents is so.
		internal bool any(Predicate<GameObject> test) {
			return test(this) || (transform.parent != null && transform.parent.gameObject.any(test));
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	// Positions are kept relative to the parent; rotation is not modelled, so LookAt does nothing.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void LookAt(Vector3 worldPosition) { }
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
	}

	public class MonoBehaviour : Behaviour {
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }
		static List<Routine> routines = new List<Routine>();
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { step(new Routine { owner = this, body = routine }); }

		static void step(Routine r) {
			if (!r.body.MoveNext()) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add(r);
		}

		// Resumes the coroutines due this frame.
		internal static void resume() {
			foreach (Routine r in routines.ToArray()) {
				if (r.frame == Time.frameCount || Time.time < r.until - 0.0001f) continue;
				routines.Remove(r);
				step(r);
			}
		}

		// Drops the coroutines whose object has left the scene.
		internal static void prune() {
			// Unity stops an object's coroutines when it is deactivated; here they run on until it
			// leaves the scene.
			routines.RemoveAll(r => !GameObject.scene.Contains(r.owner.gameObject));
		}

		internal static List<MonoBehaviour> live() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in GameObject.scene.ToArray())
				if (o.activeInHierarchy) foreach (Component c in o.components) if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
			return found;
		}

		// Calls the named magic method, private or not, when the behaviour's class has one.
		internal void call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void send(GameObject target, string method, params object[] args) {
			foreach (Component c in target.components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).call(method, args);
		}
	}
}
