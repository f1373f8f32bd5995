// A plain stand-in for the Unity engine: its value types, maths, time, screen, layers and the
// attributes that the scripts use. Nothing here is the engine's own code.
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		/// <summary>
		/// Unity's == on vectors allows a tiny tolerance; this one needs exact equality.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override bool Equals (object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode (); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp (t, 0, 1);
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 position { get { return new Vector2 (x, y); } }
		public Vector2 size { get { return new Vector2 (width, height); } }

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Abs (float f) { return System.Math.Abs (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned here, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	/// <summary>
	/// Frames last 1/60 s of game time and physics steps 0.02 s.
	/// </summary>
	public static class Time {
		public static float deltaTime { get { return 1f / 60; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 here; Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>
	/// The project's layer settings in their plainest form.
	/// </summary>
	public static class LayerMask {
		public static int NameToLayer (string layerName) {
			switch (layerName) {
			case "Default": return 0;
			case "Solid": return 8;
			case "Parallax": return 9;
			// Unity's other built-in layer names, such as "Ignore Raycast", give -1 here.
			default: return -1;
			}
		}
	}

	public class RequireComponent : System.Attribute {
		public System.Type type;
		public RequireComponent (System.Type type) { this.type = type; }
	}

	public class ExecuteInEditMode : System.Attribute {}

	public class HideInInspector : System.Attribute {}
}
