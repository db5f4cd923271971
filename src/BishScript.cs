/*
 * Draws debug rays for collisions. Unity's OnCollisionEnter logs the hit and passes it to
 * OnHitEnter. OnHitEnter ignores any collision where either object is tagged bed. Otherwise it
 * turns on gravity for this Rigidbody and draws the impulse and each contact normal.
 */
using UnityEngine;

public class BishScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnHitEnter(Collision other){
		if (other.contacts != null) {

			// Ignore bedge collisions
			if (other.gameObject.tag == "bed") {
				return;
			}
			if (this.gameObject.tag == "bed") {
				return;
			}

			// debug draw
			GetComponent<Rigidbody> ().useGravity = true;
			// The impulse ray stays for 5 seconds. The contact normals drawn below stay for 3
			// seconds and skip any contact whose collider on either side is tagged bed.
			Debug.DrawRay (this.transform.position, other.impulse, Color.green, 5.0f);
			foreach (ContactPoint contact in other.contacts) {
				if (contact.otherCollider.tag == "bed") {
					continue;
				}
				if (contact.thisCollider.tag == "bed") {
					continue;
				}

				Debug.Log (contact.normal);
				Debug.DrawRay (
					contact.point,
					(contact.normal),
					Color.red,
					3f
				);
			}
		}
	}

	void OnHitExit(Collision other){
	}

	void OnTriggerEnter(Collider other){
		Debug.Log ("triggerEnter");
	}

	void OnTriggerExit(Collider other){
	}

	void OnCollisionEnter(Collision other){
		Debug.Log ("collision enter");
		OnHitEnter (other);
	}

	void OnCollisionExit(Collision other){
	}

	void OnGUI()
	{
	}
}
