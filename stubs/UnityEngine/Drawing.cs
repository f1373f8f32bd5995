// A plain stand-in for the Unity engine: drawing kept as data, since nothing is rendered. Log lines
// and the editor's gizmos go to standard output, and each frame's IMGUI calls are kept in
// GUI.drawn. Nothing here is the engine's own code.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D : Object {}

	public class Sprite : Object {
		public Rect textureRect;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The enabled camera on the object tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject obj in Engine.objects) {
					Camera camera = obj.GetComponent<Camera> ();
					if (obj.tag == "MainCamera" && camera != null && camera.enabled) {
						return camera;
					}
				}
				return null;
			}
		}
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine (message); }
		public static void LogError (object message) { System.Console.WriteLine ("Error: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
	}

	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawWireCube (Vector3 center, Vector3 size) {
			System.Console.WriteLine ("Gizmo wire cube at " + center + " size " + size + " " + color);
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
	}

	/// <summary>
	/// Immediate-mode GUI: a Button is true when this frame's click falls inside it on the screen.
	/// </summary>
	public static class GUI {
		public static List<string> drawn = new List<string> ();
		static Stack<Vector2> groups = new Stack<Vector2> ();
		static Vector2 offset;

		public static void BeginGroup (Rect position) {
			BeginGroup (position, null);
		}

		public static void BeginGroup (Rect position, GUIStyle style) {
			if (style != null) {
				Draw ("Group", position, "", style);
			}
			groups.Push (offset);
			offset += position.position;
		}

		public static void EndGroup () {
			offset = groups.Pop ();
		}

		public static bool Button (Rect position, string text) {
			return Button (position, text, null);
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect screen = Draw ("Button", position, text, style);
			Vector2? click = Input.click;
			return click != null && click.Value.x >= screen.x && click.Value.x < screen.x + screen.width && click.Value.y >= screen.y && click.Value.y < screen.y + screen.height;
		}

		public static void Box (Rect position, string text) {
			Draw ("Box", position, text, null);
		}

		public static void Label (Rect position, string text) {
			Draw ("Label", position, text, null);
		}

		static Rect Draw (string kind, Rect position, string text, GUIStyle style) {
			Rect screen = new Rect (offset.x + position.x, offset.y + position.y, position.width, position.height);
			string texture = style == null || style.normal.background == null ? "" : " " + style.normal.background.name;
			drawn.Add (kind + " " + screen + " \"" + (text ?? "").Replace ("\n", "\\n") + "\"" + texture);
			return screen;
		}
	}
}
