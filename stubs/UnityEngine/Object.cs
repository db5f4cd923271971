// Stand-in for Unity's engine: objects, their components and their place in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// false for null and for destroyed objects, as in Unity
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// The object is cast to GameObject, so passing a component throws here, while Unity's
		/// Destroy removes just that component.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.doomed.Add ((GameObject)obj);
		}

		// active scene objects only
		public static Object[] FindObjectsOfType (Type type) {
			return Engine.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectsOfType (typeof(T)).FirstOrDefault ();
		}

		public static GameObject Instantiate (GameObject original) {
			return Instantiate (original, original.transform.position, original.transform.rotation);
		}

		// clones the object, its children and its components' public fields; references to the
		// original's own objects and components point at the clone's
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Fields that are not public keep their defaults in the clone, even with
			// SerializeField, while Unity copies serialized private fields too.
			var map = new Dictionary<object, object> ();
			GameObject clone = Copy (original, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					foreach (var field in pair.Key.GetType ().GetFields ()) {
						field.SetValue (pair.Value, Map (field.GetValue (pair.Key), map));
					}
				}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awaken (clone);
			return clone;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<object, object> map) {
			GameObject clone = new GameObject (original.name);
			clone.tag = original.tag;
			clone.activeSelf = original.activeSelf;
			clone.transform.position = original.transform.position;
			clone.transform.parent = parent;
			map [original] = clone;
			map [original.transform] = clone.transform;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				map [c] = clone.Add ((Component)Activator.CreateInstance (c.GetType ()));
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, clone.transform, map);
			}
			return clone;
		}

		static object Map (object value, Dictionary<object, object> map) {
			if (value != null && map.TryGetValue (value, out object mapped)) {
				return mapped;
			}
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Map (array.GetValue (i), map), i);
				}
				return copy;
			}
			if (value is IList list) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) {
					copy.Add (Map (item, map));
				}
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		// lives in the loaded scene
		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Add (new Transform ());
			Engine.scene.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		// active scene objects only
		public static GameObject Find (string name) {
			// Only whole names match here; Unity also reads a name with slashes as a path.
			return Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = (T)Add (new T ());
			Engine.Awaken (this);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		// self first, then the children
		public T GetComponentInChildren<T> () {
			// Inactive objects are searched too, unlike Unity, whose default returns components on
			// active objects only.
			T c = GetComponent<T> ();
			foreach (Transform child in transform.children) {
				if (c == null) {
					c = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return c;
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public void SetActive (bool value) {
			// No OnEnable or OnDisable is sent here, unlike Unity.
			activeSelf = value;
			Engine.Awaken (this);
		}

		// calls the method of that name, private ones included, on each component that has it
		public void SendMessage (string method, object arg = null) {
			// A method no component has is skipped silently, while Unity by default logs an error
			// when nothing receives the message.
			foreach (Component c in components.ToArray ()) {
				Engine.Call (c, method, arg);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public bool CompareTag (string tag) {
			return gameObject.CompareTag (tag);
		}
	}

	public class Transform : Component {
		Vector3 pos;
		Transform up;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform> ();

		// children move with their parent
		public Vector3 position {
			get { return pos; }
			set {
				foreach (Transform child in children) {
					child.position += value - pos;
				}
				pos = value;
			}
		}

		public Transform parent {
			get { return up; }
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			float flat = MathF.Sqrt (d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, flat) * 180f / MathF.PI, MathF.Atan2 (d.x, d.z) * 180f / MathF.PI, 0);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string method, float time) {
			Engine.invokes.Add ((this, method, Time.time + time));
		}
	}
}
