// Stands in for Unity's physics: the contacts that the scenes' colliders would make, found from positions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Each step stands in for physics by sending contact messages worked out from positions. It finds
/// "Main" and its animator, collects the limbs whose swing trigger is set, and resets those
/// triggers so each swing hits for one step only. A cat body that is not climbing and lies within
/// Scenes.HalfWidth of Main on x gets a trigger entry from "bed edge". A climbing body is timed
/// from its first climbing step and gets one "bed top" entry once Scenes.ClimbTime has passed.
/// Swinging limbs hit climbing cats on their side, and a cat with gravity on lands once on the prop
/// if it is on the same side. The static sets keep their entries between scenes.
/// </summary>
public static class Contacts {
	// when each cat body began to climb
	static Dictionary<catBody, float> climbing = new Dictionary<catBody, float> ();
	static HashSet<catBody> landed = new HashSet<catBody> ();
	static HashSet<catBody> fallen = new HashSet<catBody> ();

	public static void Step () {
		GameObject main = GameObject.Find ("Main");
		if (!main) {
			return;
		}
		// a swing plays once: the animator uses up the limb's trigger
		Animator poses = main.GetComponent<Animator> ();
		// ToArray fixes the list before the triggers are reset below. A lazy query would be read
		// again later, see the cleared triggers, and find no swings.
		LimbBehaviour[] swings = Object.FindObjectsOfType (typeof(LimbBehaviour)).Cast<LimbBehaviour> ().Where (l => poses.GetBool (l.animationTrigger)).ToArray ();
		foreach (LimbBehaviour limb in swings) {
			poses.ResetTrigger (limb.animationTrigger);
		}
		BishScript prop = Object.FindObjectOfType<BishScript> ();
		foreach (catBody body in Object.FindObjectsOfType (typeof(catBody))) {
			float x = body.transform.parent.position.x - main.transform.position.x;
			if (!body.GetComponent<Animator> ().GetBool ("Climb")) {
				if (Math.Abs (x) <= Scenes.HalfWidth) {
					body.transform.parent.gameObject.SendMessage ("OnTriggerEnter", GameObject.Find ("bed edge").GetComponent<Collider> ());
				}
				continue;
			}
			if (!climbing.ContainsKey (body)) {
				climbing [body] = Time.time;
			}
			// Add returns false for a body already in the set, so each body gets only one entry.
			if (Time.time - climbing [body] >= Scenes.ClimbTime && landed.Add (body)) {
				body.gameObject.SendMessage ("OnTriggerEnter", GameObject.Find ("bed top").GetComponent<Collider> ());
			}
			// Matching on sign means a limb right of Main (x > 0) hits only cats on the right. A
			// cat at exactly 0 is hit only by limbs at 0.
			foreach (LimbBehaviour limb in swings.Where (l => Math.Sign (l.transform.position.x - main.transform.position.x) == Math.Sign (x))) {
				body.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = limb.physicalLimbs [0] });
			}
			// a swatted cat falls onto the prop on its side
			if (body.GetComponent<Rigidbody> ().useGravity && fallen.Add (body) && prop && Math.Sign (prop.transform.position.x) == Math.Sign (x)) {
				ContactPoint contact = new ContactPoint { thisCollider = prop.GetComponent<Collider> (), otherCollider = body.GetComponent<Collider> (), point = prop.transform.position, normal = Vector3.up };
				prop.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = body.gameObject, contacts = new[] { contact } });
			}
		}
	}
}
