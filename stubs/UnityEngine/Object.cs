// A plain stand-in for the Unity engine: objects, components and the transform hierarchy, kept in
// memory for the frame loop in Engine.cs. Nothing here is the engine's own code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		/// <summary>
		/// Copies a GameObject, its components with their public fields and its children into the
		/// loaded scene; fields that point inside the copied hierarchy point at the copies.
		/// </summary>
		public static Object Instantiate (Object original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject)original, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				foreach (FieldInfo field in pair.Key.GetType ().GetFields ()) {
					object value = field.GetValue (pair.Key);
					if (value is Object && copies.ContainsKey ((Object)value)) {
						value = copies [(Object)value];
					}
					field.SetValue (pair.Value, value);
				}
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (original.name);
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					copies [component] = copy.Attach ((Component)System.Activator.CreateInstance (component.GetType ()));
				}
			}
			foreach (Transform child in original.transform) {
				Copy (child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		/// <summary>
		/// Removes a component at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.destroyed.Add ((Component)obj);
		}
	}

	public class GameObject : Object {
		public int layer;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal List<GameObject> scene = Engine.objects;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			if (scene != null) {
				scene.Add (this);
			}
			transform = AddComponent<Transform> ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (obj => obj.name == name);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		/// <summary>
		/// Adds first what the type's RequireComponent attributes name, as the engine does.
		/// </summary>
		public Component AddComponent (System.Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (GetComponent (required.type) == null) {
					AddComponent (required.type);
				}
			}
			return Attach ((Component)System.Activator.CreateInstance (type));
		}

		internal Component Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			if (scene != null && scene == Engine.objects && component is MonoBehaviour) {
				Engine.fresh.Add ((MonoBehaviour)component);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		Component GetComponent (System.Type type) {
			return components.Find (component => type.IsInstanceOfType (component));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		public static void print (object message) {
			Debug.Log (message);
		}

		/// <summary>
		/// Runs the named IEnumerator method up to its first yield, then once a frame in the loop.
		/// </summary>
		public void StartCoroutine (string methodName) {
			Engine.Run ((IEnumerator)GetType ().GetMethod (methodName, Engine.methods).Invoke (this, null));
		}
	}

	/// <summary>
	/// Positions only: no rotation, and a parent's scale does not reach its children.
	/// </summary>
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		public Transform Find (string path) {
			Transform found = this;
			foreach (string name in path.Split ('/')) {
				found = found.children.Find (child => child.gameObject.name == name);
				if (found == null) {
					return null;
				}
			}
			return found;
		}

		public void Translate (float x, float y, float z) {
			position += new Vector3 (x, y, z);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}
}
