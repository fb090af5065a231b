// Stand-in for the Unity engine's physics and camera: axis-aligned boxes, rays and an orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 half() { return Vector3.zero; }

		internal bool overlaps(Collider other, Vector3 at) {
			Vector3 a = half(), b = other.half(), p = other.transform.position;
			for (int i = 0; i < 3; i++) if (Math.Abs(at[i] - p[i]) >= a[i] + b[i]) return false;
			return true;
		}

		// Distance along a unit direction at which the ray enters the box; negative when it misses or starts inside.
		internal float enter(Vector3 origin, Vector3 direction) {
			Vector3 c = transform.position, h = half();
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float lo = c[i] - h[i] - origin[i], hi = c[i] + h[i] - origin[i];
				if (direction[i] == 0) {
					if (lo > 0 || hi < 0) return -1;
					continue;
				}
				near = Math.Max(near, Math.Min(lo / direction[i], hi / direction[i]));
				far = Math.Min(far, Math.Max(lo / direction[i], hi / direction[i]));
			}
			return near <= far ? near : -1;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Uses only the object's own scale, not its parents', and has no centre offset, unlike
		/// Unity's box.
		/// </summary>
		internal override Vector3 half() {
			Vector3 s = transform.localScale;
			return new Vector3(Math.Abs(s.x) * size.x, Math.Abs(s.y) * size.y, Math.Abs(s.z) * size.z) * 0.5f;
		}
	}

	public class CharacterController : Collider {
		public float radius = 0.5f, height = 2.0f;
		public bool isGrounded;
		internal override Vector3 half() { return new Vector3(radius, height / 2, radius); }

		// Moves, lands on the top of a solid box it comes down on, and tells triggers it starts to overlap.
		public void Move(Vector3 motion) {
			Vector3 from = transform.position, to = from + motion;
			List<Collider> all = Physics.colliders();
			isGrounded = false;
			foreach (Collider c in all) {
				float top = c.transform.position.y + c.half().y;
				if (c is BoxCollider && !c.isTrigger && motion.y <= 0 && from.y - height / 2 >= top - 0.0001f
						&& to.y - height / 2 < top && overlaps(c, new Vector3(to.x, c.transform.position.y, to.z))) {
					to.y = top + height / 2;
					isGrounded = true;
				}
			}
			transform.position = to;
			foreach (Collider c in all)
				if (c.isTrigger && !overlaps(c, from) && overlaps(c, to)) MonoBehaviour.send(c.gameObject, "OnTriggerEnter", this);
		}
	}

	public class Physics {
		internal static List<Collider> colliders() {
			List<Collider> found = new List<Collider>();
			foreach (GameObject o in GameObject.scene)
				if (o.activeInHierarchy) foreach (Component c in o.components) if (c is Collider && ((Collider)c).enabled) found.Add((Collider)c);
			return found;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			direction = Vector3.Normalize(direction);
			foreach (Collider c in colliders()) {
				float t = c.enter(origin, direction);
				if (t >= 0 && t <= distance) hits.Add(new RaycastHit { collider = c, point = origin + direction * t, distance = t });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			RaycastHit[] hits = RaycastAll(origin, direction, distance);
			hitInfo = new RaycastHit();
			foreach (RaycastHit h in hits) if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
			return hits.Length > 0;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}
	}

	public class Screen {
		/// <summary>
		/// Fixed here; Unity reports the actual display.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	// Orthographic, looking along +z; orthographicSize is half the view's height in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// The first active camera, whatever its tag; Unity's main is the enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject o in GameObject.scene) {
					Camera c = o.GetComponent<Camera>();
					if (c != null && o.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - c.x) * pixels, Screen.height / 2f + (position.y - c.y) * pixels, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}
	}
}
