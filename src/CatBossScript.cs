/*
 * Counts boss hit points through a static event. Each HP-loss event sent by LimbBehaviour lowers
 * hp from 8 and pushes the new value to the Animator's HP integer. When hp reaches 0 it calls
 * CatHitScript.Death.
 */
using UnityEngine;


public static class GlobalEvents {
	// on hp loss
	public delegate void OnHPLoss ();
	public static OnHPLoss OnHPLossEvent;
	public static void SendHPLossEvent() {
		if (OnHPLossEvent != null) {
			OnHPLossEvent();
		}
	}
}

public class CatBossScript : MonoBehaviour {
	int hp = 8;
	// Use this for initialization
	void Start () {
		hp = 8;
		// setup events
		GlobalEvents.OnHPLossEvent += new GlobalEvents.OnHPLoss (HandleHPLoss);
	}

	void OnDestroy(){
		// remove event
		GlobalEvents.OnHPLossEvent -= new GlobalEvents.OnHPLoss (HandleHPLoss);
	}
	
	void HandleHPLoss () {
		hp--;
		if (hp == 0) {
			Debug.Log ("rundeath");
			FindObjectOfType<CatHitScript> ().Death ();
		}
		GetComponent<Animator> ().SetInteger ("HP", hp);
	}
}
