using UnityEngine;
using System.Collections.Generic;

public class ClockScript : MonoBehaviour {
	public GameObject levelManager;
	public GameObject needle;
	public List<GameObject> spawners;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once progression reaches 1, this runs every frame, disabling spawners and calling
		// winGame again each time.
		if (levelManager.GetComponent<LevelManager>().levelProgression() >= 1f) {
            foreach (GameObject spawner in spawners)
            {
                spawner.gameObject.SetActive(false);
            }
            levelManager.GetComponent<LevelManager>().winGame();

        }
        
    }
    void LateUpdate () {
		// One full turn over the level: progression 0.25 gives 90 degrees.
		needle.transform.rotation = Quaternion.Euler(0, 0, 360*levelManager.GetComponent<LevelManager>().levelProgression());
		
	}
}
