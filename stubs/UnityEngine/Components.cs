// Stand-in for Unity's engine: the components that the scripts use, keeping what is asked of them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	// parameters only; triggers stay set until ResetTrigger
	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		Dictionary<string, int> ints = new Dictionary<string, int> ();

		public void SetTrigger (string name) {
			bools [name] = true;
		}

		public void ResetTrigger (string name) {
			bools [name] = false;
		}

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}

		public void SetInteger (string name, int value) {
			ints [name] = value;
		}

		public int GetInteger (string name) {
			return ints.TryGetValue (name, out int value) ? value : 0;
		}
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	// no sound device: every clip played is remembered in heard
	public class AudioSource : Behaviour {
		public static List<AudioClip> heard = new List<AudioClip> ();
		public AudioClip clip;
		/// <summary>
		/// Not a Unity member: Stop only sets this flag, as nothing plays, and the tests read it to
		/// see the music stop.
		/// </summary>
		public bool stopped;

		public void PlayOneShot (AudioClip clip) {
			heard.Add (clip);
		}

		public void Stop () {
			stopped = true;
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;

		// no physics: the force moves nothing
		public void AddForce (Vector3 force, ForceMode mode) {
		}
	}

	public enum ForceMode {
		Acceleration
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 impulse;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Collider thisCollider;
		public Collider otherCollider;
		public Vector3 point;
		public Vector3 normal;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Object.FindObjectsOfType (typeof(Camera)).Cast<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera")); }
		}
	}

	public class StateMachineBehaviour : Object {
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}
