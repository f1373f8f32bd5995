// A plain stand-in for the Unity engine: 2D physics over unrotated boxes. Raycasts, moves that stop
// at solid boxes, and trigger messages; no forces, gravity or rotation. Nothing here is the engine's
// own code.
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	/// <summary>
	/// Its world box is centred on its object's world position plus center.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 center;

		internal float Min (int axis) {
			Vector2 middle = (Vector2)transform.position + center;
			return axis == 0 ? middle.x - size.x / 2 : middle.y - size.y / 2;
		}

		internal float Max (int axis) {
			return Min (axis) + (axis == 0 ? size.x : size.y);
		}

		internal bool Overlaps (BoxCollider2D other, int axis) {
			return Min (axis) < other.Max (axis) && other.Min (axis) < Max (axis);
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {

		/// <summary>
		/// The nearest enabled collider on a layer in the mask that the segment touches; a start
		/// inside a box is a hit, a segment that only runs along a face is not.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.MaxValue;
			foreach (BoxCollider2D box in Colliders ()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) {
					continue;
				}
				float enter = 0, exit = distance;
				float[] start = { origin.x, origin.y }, step = { direction.x, direction.y };
				for (int axis = 0; axis < 2; axis++) {
					if (step [axis] == 0) {
						if (start [axis] <= box.Min (axis) || start [axis] >= box.Max (axis)) {
							enter = float.MaxValue;
						}
					} else {
						float near = (box.Min (axis) - start [axis]) / step [axis], far = (box.Max (axis) - start [axis]) / step [axis];
						enter = System.Math.Max (enter, System.Math.Min (near, far));
						exit = System.Math.Min (exit, System.Math.Max (near, far));
					}
				}
				if (enter <= exit && enter < nearest) {
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit;
		}

		/// <summary>
		/// The enabled colliders of the loaded scene.
		/// </summary>
		internal static List<BoxCollider2D> Colliders () {
			List<BoxCollider2D> boxes = new List<BoxCollider2D> ();
			foreach (GameObject obj in Engine.objects) {
				foreach (Component component in obj.components) {
					if (component is BoxCollider2D && ((BoxCollider2D)component).enabled) {
						boxes.Add ((BoxCollider2D)component);
					}
				}
			}
			return boxes;
		}

		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// The physics step: OnTriggerEnter2D goes to both objects' scripts when two enabled boxes,
		/// one of them a trigger, begin to overlap.
		/// </summary>
		internal static void Step () {
			List<BoxCollider2D> boxes = Colliders ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes [i], b = boxes [j];
					if ((a.isTrigger || b.isTrigger) && a.Overlaps (b, 0) && a.Overlaps (b, 1)) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							Engine.Send (a.gameObject, "OnTriggerEnter2D", b);
							Engine.Send (b.gameObject, "OnTriggerEnter2D", a);
						}
					}
				}
			}
			touching = now;
		}
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public float mass = 1;
		public bool fixedAngle;

		public Vector2 position { get { return transform.position; } }

		/// <summary>
		/// Moves at once, axis by axis, stopping 0.01 short of any other enabled solid box in the
		/// way of this body's own solid boxes (those on it and its children), as the engine's
		/// contact offset does.
		/// </summary>
		public void MovePosition (Vector2 target) {
			List<BoxCollider2D> boxes = Physics2D.Colliders ();
			List<BoxCollider2D> own = boxes.FindAll (box => !box.isTrigger && IsOwn (box.transform));
			float[] move = { target.x - position.x, target.y - position.y };
			for (int axis = 0; axis < 2; axis++) {
				foreach (BoxCollider2D mine in own) {
					foreach (BoxCollider2D other in boxes) {
						if (other.isTrigger || own.Contains (other) || !mine.Overlaps (other, 1 - axis)) {
							continue;
						}
						if (move [axis] > 0 && mine.Max (axis) <= other.Min (axis)) {
							move [axis] = System.Math.Min (move [axis], System.Math.Max (0, other.Min (axis) - 0.01f - mine.Max (axis)));
						}
						if (move [axis] < 0 && mine.Min (axis) >= other.Max (axis)) {
							move [axis] = System.Math.Max (move [axis], System.Math.Min (0, other.Max (axis) + 0.01f - mine.Min (axis)));
						}
					}
				}
				transform.position += axis == 0 ? new Vector3 (move [0], 0, 0) : new Vector3 (0, move [1], 0);
			}
		}

		bool IsOwn (Transform t) {
			return t == transform || (t.parent != null && IsOwn (t.parent));
		}
	}
}
