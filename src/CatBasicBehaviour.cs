using UnityEngine;

public class CatBasicBehaviour : StateMachineBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
