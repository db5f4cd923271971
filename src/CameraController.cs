using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject target;
	public Vector3 cameraOffset;

	Vector3 startingPos;

	void Awake(){
		if (target) {
			Camera.main.transform.LookAt (target.transform);
		}
		startingPos = transform.position;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Adds the offset to the Awake position every frame, so changing cameraOffset at runtime
		// moves the camera without drift.
		transform.position = startingPos + cameraOffset;
	}
}
