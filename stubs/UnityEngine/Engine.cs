// Stand-in for Unity's engine: the frame loop, time, input and scene loading, the host's part.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static bool loading;

		// the key is down in the next frame
		public static void Press (KeyCode key) {
			pressed.Add (key);
		}

		// takes the object out of the scene: it gets no messages and no Find sees it
		public static GameObject Prefab (GameObject go) {
			scene.Remove (go);
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
			return go;
		}

		// Awake once for each behaviour of an active scene object, unless a scene is being built
		internal static void Awaken (GameObject go) {
			if (loading || !scene.Contains (go) || !go.activeInHierarchy) {
				return;
			}
			foreach (Behaviour b in go.GetComponents<Behaviour> ().Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
				// play on awake
				if (b is AudioSource source && source.clip) {
					source.PlayOneShot (source.clip);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Awaken (child.gameObject);
			}
		}

		internal static void Call (object target, string method, object arg = null) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { arg }, null);
			}
		}

		static bool Live (MonoBehaviour b) {
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		// one frame of dt seconds
		public static void Step (float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			Input.down = pressed;
			pressed = new HashSet<KeyCode> ();
			MonoBehaviour[] all = scene.SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour b in all.Where (b => !b.started)) {
				if (Live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" }) {
				foreach (MonoBehaviour b in all.Where (b => b.started)) {
					if (Live (b)) {
						Call (b, message);
					}
				}
			}
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToArray ()) {
				invokes.Remove (due);
				if (due.target) {
					Call (due.target, due.method);
				}
			}
			foreach (GameObject go in doomed.ToArray ()) {
				Remove (go);
			}
			doomed.Clear ();
			Input.down.Clear ();
			if (SceneManager.asked != null) {
				Load ();
			}
		}

		static void Remove (GameObject go) {
			foreach (Transform child in go.transform.children.ToArray ()) {
				Remove (child.gameObject);
			}
			foreach (Component c in go.components) {
				if (c is Behaviour b && b.awoken) {
					Call (c, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			scene.Remove (go);
		}

		// replaces the scene by the one the host builds for that name
		static void Load () {
			foreach (GameObject go in scene.Where (g => g.transform.parent == null).ToArray ()) {
				Remove (go);
			}
			invokes.Clear ();
			SceneManager.loaded = SceneManager.asked;
			SceneManager.asked = null;
			loading = true;
			SceneManager.build (SceneManager.loaded);
			loading = false;
			foreach (GameObject go in scene.Where (g => g.transform.parent == null).ToArray ()) {
				Awaken (go);
			}
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}
	}

	public enum KeyCode {
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Application {
		public static bool quitAsked;

		public static void Quit () {
			quitAsked = true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static string asked;
		public static string loaded;
		// set by the host: builds the scene of that name
		public static System.Action<string> build;

		public static void LoadScene (string name) {
			asked = name;
		}
	}
}
