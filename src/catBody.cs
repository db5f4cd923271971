/*
 * Sits on a cat's child body and reports hits to the CatBasicAIBehaviour on its parent. Entering a
 * bedTop trigger starts the attack. Colliding with a physical object whose limb has an open hit
 * window kills the cat, turning it into a falling rigidbody and playing the slap.
 */
using UnityEngine;

public class catBody : MonoBehaviour {

	bool attacked;
	bool OnTopBed;
	void Start () {
		OnTopBed = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		Debug.Log ("catBody trigger");
		Debug.Log (other.tag);
		if (other.CompareTag ("bedTop")) {
			// The attacked flag only warns about repeated triggers; OnTriggered is still called.
			if (attacked) {
				Debug.LogWarning ("Already triggered");
			}
			CatBasicAIBehaviour controller = transform.parent.GetComponent<CatBasicAIBehaviour> ();
			if (!controller) {
				Debug.LogWarning ("catbody: ontriggerenter: no ai");
			}

			controller.OnTriggered (other);

			attacked = true;

		}

		if (other.CompareTag ("bedonbed")) {
			
		}
	}

	GameObject FindMatchLimb(GameObject phy){
		// search nearest limb

		Object[] LimbList = Object.FindObjectsOfType(typeof(LimbBehaviour));

		foreach (Object obj in LimbList) {
			LimbBehaviour limbRef = obj as LimbBehaviour;

			// Returns the first limb whose physicalLimbs holds this object, or null if none does.
			if(limbRef.PhysicalBelongToLimb(phy))
			{
				return limbRef.gameObject;
			}
		}

		return null;
	}

	void OnCollisionEnter(Collision other){
		CatBasicAIBehaviour controller = transform.parent.GetComponent<CatBasicAIBehaviour> ();

		// skip if cat is already dead
		if (!other.gameObject.CompareTag ("physical")) {
			return;
		}
		if (controller.Dead){
			return;
		}


		GameObject limbRef = FindMatchLimb (other.gameObject);
		if (limbRef && 
			limbRef.GetComponent<LimbBehaviour>().IsOnHitWindow ()) 
		{
			controller.Dead = true;
			
			GetComponent<Animator> ().enabled = false;
			GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<Rigidbody> ().useGravity = true;
			FindObjectOfType<CatHitScript> ().PlayHitScript ();

		} 


	}
}
