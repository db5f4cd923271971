using UnityEngine;

public class HipBehaviour : MonoBehaviour {

	public KeyCode Rtrigger;
	public KeyCode Ltrigger;

	// animation control
	Animator m_Animator;

	bool left;
	bool right;
	// animation string
	public string rightStr;
	public string leftStr;

	// Use this for initialization
	void Start () {
		// Requires an object named "Main" with an Animator.
		GameObject player = GameObject.Find ("Main");

		// hips can be controlled
		m_Animator = player.gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each press toggles the pose, so it holds until pressed again. Both flags are pushed to
		// the Animator every frame.
		if (Input.GetKeyDown (Rtrigger)) {
			right = !right;
		}

		if (Input.GetKeyDown (Ltrigger)) {
			left = !left;
		}



		m_Animator.SetBool(rightStr, right);
		m_Animator.SetBool(leftStr, left);
	}
}
