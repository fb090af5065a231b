// Stand-in for the Unity engine's player: the frame loop, level loading, input, time and the log.
using System;

namespace UnityEngine {
	public class Application {
		public static int loadedLevel;
		public static bool quitting;
		static Action[] levels;
		static int next = -1;
		static GameObject pressed;

		public static void LoadLevel(int index) { next = index; }
		public static void Quit() { quitting = true; Debug.Log("Application.Quit"); }

		// Host: starts anew with one scene builder per level index, level 0 to load at the first frame's end.
		public static void Boot(params Action[] scenes) {
			levels = scenes;
			GameObject.scene.Clear();
			MonoBehaviour.prune();
			Time.time = 0;
			quitting = false;
			next = 0;
		}

		// Host: one frame of 1/60 s with the input set for it.
		public static void Frame() {
			var fresh = MonoBehaviour.live().FindAll(b => !b.started);
			foreach (MonoBehaviour b in fresh) { b.started = true; b.call("Awake"); }
			foreach (MonoBehaviour b in fresh) b.call("Start");
			if (Input.mouseDown) {
				RaycastHit hit;
				pressed = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) ? hit.collider.gameObject : null;
				if (pressed != null) MonoBehaviour.send(pressed, "OnMouseDown");
			}
			if (Input.mouseUp && pressed != null) {
				MonoBehaviour.send(pressed, "OnMouseUp");
				pressed = null;
			}
			foreach (MonoBehaviour b in MonoBehaviour.live()) if (b.started && b.enabled) b.call("Update");
			MonoBehaviour.resume();
			GameObject.scene.RemoveAll(o => o.any(p => p.destroyed));
			if (next >= 0) {
				loadedLevel = next;
				next = -1;
				GameObject.scene.RemoveAll(o => !o.any(p => p.kept));
				levels[loadedLevel]();
			}
			MonoBehaviour.prune();
			Input.touches = new Touch[0];
			Input.key = null;
			Input.mouseDown = Input.mouseUp = false;
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Input {
		// Host: this frame's touches, key and mouse press or release.
		public static Touch[] touches = new Touch[0];
		public static string key;
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(string name) { return key == name; }
	}

	public class Time {
		public static float time;
		public static float deltaTime = 1 / 60f;
		public static int frameCount;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
