using UnityEngine;
using System.Collections.Generic;



public class PlayerManager : MonoBehaviour {

	public List<GameObject> myLimbs;
	public GameObject levelmanager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Death sequence 
		int totalHp = 0;
		// Counts living limbs, not health points. An empty myLimbs loses at once, and loseGame
		// repeats every frame while nothing is alive.
		foreach (GameObject limb in myLimbs) {
			if (limb.GetComponent<LimbBehaviour> ().currentHealth > 0) {
				totalHp += 1;
			}
		}

		// no hp left end the gameobject
		if (totalHp == 0) {
			levelmanager.GetComponent<LevelManager>().loseGame ();
		}
	}
}
