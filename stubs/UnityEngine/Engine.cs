// A plain stand-in for the Unity engine: the frame loop, scene loading, input as the device would
// give it, and the assets that Resources serves. The program that starts the game registers the
// scenes and assets and feeds the input. Nothing here is the engine's own code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Runs the scenes in build order, a frame at a time.
	/// </summary>
	public static class Engine {
		internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static List<string> sceneNames = new List<string> ();
		static List<System.Action> builders = new List<System.Action> ();
		internal static List<GameObject> objects;
		internal static List<MonoBehaviour> fresh = new List<MonoBehaviour> ();
		static List<MonoBehaviour> started = new List<MonoBehaviour> ();
		static List<IEnumerator> routines = new List<IEnumerator> ();
		internal static List<Component> destroyed = new List<Component> ();
		static int pending = -1;
		static float fixedTime;
		public static bool quit;

		/// <summary>
		/// Forgets the scenes, the assets and the time; objects made after this and before the
		/// first Load belong to no scene.
		/// </summary>
		public static void Reset () {
			sceneNames.Clear ();
			builders.Clear ();
			Resources.assets.Clear ();
			objects = null;
			Time.time = 0;
			quit = false;
			Application.isPlaying = true;
		}

		public static void AddScene (string name, System.Action build) {
			sceneNames.Add (name);
			builders.Add (build);
		}

		/// <summary>
		/// Drops the loaded scene's objects and coroutines and builds the scene at index.
		/// </summary>
		public static void Load (int index) {
			objects = new List<GameObject> ();
			fresh = new List<MonoBehaviour> ();
			started.Clear ();
			routines.Clear ();
			Physics2D.touching.Clear ();
			Application.loadedLevelName = sceneNames [index];
			builders [index] ();
		}

		internal static void Request (int index) {
			if (index < 0 || index >= sceneNames.Count) {
				Debug.LogError ("Level " + index + " couldn't be loaded");
			} else {
				pending = index;
			}
		}

		internal static void Request (string name) {
			if (sceneNames.Contains (name)) {
				pending = sceneNames.IndexOf (name);
			} else {
				Debug.LogError ("Level '" + name + "' couldn't be loaded");
			}
		}

		public static void Frame () {
			List<MonoBehaviour> batch = fresh;
			fresh = new List<MonoBehaviour> ();
			foreach (MonoBehaviour script in batch) {
				Send (script, "Awake", null);
			}
			foreach (MonoBehaviour script in batch) {
				Send (script, "Start", null);
				started.Add (script);
			}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				Call ("FixedUpdate");
				Physics2D.Step ();
			}
			Call ("Update");
			Time.time += Time.deltaTime;
			foreach (IEnumerator routine in routines.ToArray ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if ((wait == null || Time.time >= wait.until) && !routine.MoveNext ()) {
					routines.Remove (routine);
				}
			}
			GUI.drawn.Clear ();
			Call ("OnGUI");
			foreach (Component component in destroyed) {
				component.gameObject.components.Remove (component);
				started.Remove (component as MonoBehaviour);
			}
			destroyed.Clear ();
			Input.last = new HashSet<string> (Input.buttons);
			Input.click = null;
			if (pending >= 0) {
				Load (pending);
				pending = -1;
			}
		}

		static void Call (string method) {
			foreach (MonoBehaviour script in started.ToArray ()) {
				if (script.enabled && !destroyed.Contains (script)) {
					Send (script, method, null);
				}
			}
		}

		internal static void Send (GameObject obj, string method, object argument) {
			foreach (Component component in obj.components.ToArray ()) {
				if (component is MonoBehaviour) {
					Send ((MonoBehaviour)component, method, new object[] { argument });
				}
			}
		}

		static void Send (MonoBehaviour script, string method, object[] arguments) {
			MethodInfo info = script.GetType ().GetMethod (method, methods);
			if (info != null) {
				info.Invoke (script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}

		internal static void Run (IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add (routine);
			}
		}
	}

	public static class Application {
		/// <summary>
		/// False only while a caller plays the editor.
		/// </summary>
		public static bool isPlaying = true;
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Loads at the end of the frame; static fields keep their values.
		/// </summary>
		public static void LoadLevel (int index) { Engine.Request (index); }
		public static void LoadLevel (string name) { Engine.Request (name); }
		public static void Quit () { Engine.quit = true; }
	}

	/// <summary>
	/// The device's part is the caller's: it sets the buttons held, the axis values and a click at
	/// a screen point (from the top left, as the GUI counts) for the next frame.
	/// </summary>
	public static class Input {
		public static HashSet<string> buttons = new HashSet<string> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector2? click;
		internal static HashSet<string> last = new HashSet<string> ();

		public static bool GetButtonDown (string buttonName) { return buttons.Contains (buttonName) && !last.Contains (buttonName); }
		public static bool GetButton (string buttonName) { return buttons.Contains (buttonName); }
		public static float GetAxis (string axisName) { return GetAxisRaw (axisName); }
		public static float GetAxisRaw (string axisName) { return axes.ContainsKey (axisName) ? axes [axisName] : 0; }
	}

	/// <summary>
	/// Assets registered under a path; they belong to no scene.
	/// </summary>
	public static class Resources {
		internal static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>> ();

		public static void Add (string path, Object asset) {
			assets.Add (new KeyValuePair<string, Object> (path, asset));
		}

		public static T Load<T> (string path) where T : Object {
			return assets.Find (asset => asset.Key == path).Value as T;
		}

		public static T[] LoadAll<T> (string folder) where T : Object {
			List<T> found = new List<T> ();
			foreach (KeyValuePair<string, Object> asset in assets) {
				if (asset.Key.StartsWith (folder + "/") && asset.Value is T) {
					found.Add ((T)asset.Value);
				}
			}
			return found.ToArray ();
		}
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}
}
