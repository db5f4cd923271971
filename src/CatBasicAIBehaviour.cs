/*
 * Drives a spawned cat through a small state machine. Update calls the delegate in AIBehaviourList
 * at the index of currentState, so the AIState order and the Add order in Awake must match. The
 * cat slides along X toward the player, a bedEdge trigger switches it to jumping, and catBody's
 * call to OnTriggered on bedTop switches it to attacking. Attacking damages the nearest live limb
 * and moves to successful, which destroys the cat on the next Update. FixedUpdate applies its own
 * scaled gravity every physics step.
 */
using UnityEngine;
using System.Collections.Generic;

enum AIState
{
	moveing, 
	jumping, 
	attacking,
	flying,
	successful
}

public class CatBasicAIBehaviour : MonoBehaviour {

	public float speed;
	public float preJumpTime;
	public float preAttakTime;
	public float attackRange;
	public float scaleAmt;
	public bool landed;

	public bool Dead;

	private float stateTimer;

	private Rigidbody rb;

	private AIState currentState;

	private List<AIBehaviour> AIBehaviourList;


	/// <summary>
	/// Each state handler takes no arguments and returns nothing, so handlers share their data
	/// through the fields.
	/// </summary>
	private delegate void AIBehaviour();


	private GameObject activeTarget;

	public GameObject player;
	public GameObject nearestLimb;
	Vector3 origin;

	// components
	private Animator m_Animator;
	/// <summary>
	/// With gravityScale 1 the cat gets -9.81 units per second squared on Y, and 2 doubles it.
	/// </summary>
	public float gravityScale = 1f;
	private static float globalGravity = -9.81f;
	Vector3 distVect;
	GameObject scoreTracker;


	// Audio
	public AudioSource Cat_Audio;
	public AudioClip[] Cat_Spawn_AudioList;
	public AudioClip[] Cat_Jump_AudioList;

	// Use this for initialization
	void Awake () {
		player = GameObject.Find ("Main");
		scoreTracker = GameObject.Find ("ScoreTracker");

		// init states
		AIBehaviourList = new List<AIBehaviour>();
		AIBehaviourList.Add(new AIBehaviour(moveingBehaviour));
		AIBehaviourList.Add(new AIBehaviour(jumpingBehaviour));
		AIBehaviourList.Add(new AIBehaviour(attackingBehaviour));
		AIBehaviourList.Add(new AIBehaviour(flyingingBehaviour));
		AIBehaviourList.Add(new AIBehaviour(successfulBehavior));

		currentState = AIState.moveing;

		rb = GetComponent<Rigidbody>();
		m_Animator = this.gameObject.GetComponentInChildren<Animator> ();
	}

	void Start () {
		// ai position calculation
		distVect = player.transform.position - transform.position;
		// XZ movement
		distVect.z = 0;
		// Only the X component is kept, so normalizing gives (1,0,0) or (-1,0,0). If the player is
		// straight above or below, the vector is zero and the cat does not move.
		distVect.y = 0;
		distVect.Normalize ();

		// audio play

		if (Cat_Spawn_AudioList != null && Cat_Spawn_AudioList.Length >0) {
			int clip = Random.Range (0, Cat_Spawn_AudioList.Length);

			Cat_Audio.PlayOneShot (Cat_Spawn_AudioList [clip]);
		}

		// search nearest limb
		origin = transform.position;

		CalcSetNearestLimb (origin);

	}

	void Update () {

		// invoke the current behaviour function
		AIBehaviourList[(int)currentState].Invoke();
	}

	void CalcSetNearestLimb (Vector3 origin){
		// search nearest limb
		bool skipDead = true;  

		// Limbs with currentHealth 0 are skipped. A later limb replaces the choice only if it is
		// strictly closer, so on a tie the first one found is kept. If every limb is dead,
		// nearestLimb keeps its previous value.
		Object[] LimbList = Object.FindObjectsOfType(typeof(LimbBehaviour));


		float minDistanceSqrt = Mathf.Infinity;

		foreach (Object obj in LimbList) {
			LimbBehaviour limbRef = obj as LimbBehaviour;

			// Debug
			Debug.DrawLine (origin, limbRef.transform.position, Color.green, 3.0f);

			if (skipDead) {
				if (limbRef.currentHealth == 0) {
					continue;
				}
			}

			// distance compare
			float currentDistance = (limbRef.transform.position - origin).sqrMagnitude;

			if (minDistanceSqrt > currentDistance) {
				// keep the store the info
				nearestLimb = limbRef.gameObject;
				minDistanceSqrt = currentDistance;
			} 
		}

	}	// calcNearestLimb

	void moveingBehaviour() {
		// do the movement
		transform.position += distVect * speed * Time.deltaTime;
	}

	void jumpingBehaviour() {
		// Set animation flag
		m_Animator.SetTrigger("Climb");
	}

	void attackingBehaviour() {
		// only attack if landed and landed on the correct thingie
		if (landed)
		{
			// State change
			currentState = AIState.successful;

			// recalc nearest limb
			CalcSetNearestLimb(origin);

			// The search runs from the spawn position stored in Start, not the current position.
			// The state is already set to successful, so this attack runs once.
			if (nearestLimb) {
				Debug.Log ("attackingBehavior");
				LimbBehaviour body = nearestLimb.GetComponent<LimbBehaviour> ();
				if (body) {
					body.OnAttacked ();
				}
			}

		}
	}

	void successfulBehavior() {
		Destroy (this.gameObject);
	}


	void flyingingBehaviour() {		
		// reset stand still animation flags
		m_Animator.SetBool ("RightButton", false);

	}

	public void OnTriggered(Collider other){

		// Dead cats ignore the bed. Otherwise reaching bedTop starts the attack on the next
		// Update.
		if (Dead) {
			return;
		}

		if (other.tag == "bedTop") {
			currentState = AIState.attacking;
			landed = true;

		}
	}

	public void OnBed(){

	}


	void OnTriggerEnter(Collider other){
		if (other.tag == "bedEdge") {
			currentState = AIState.jumping;
			stateTimer = 0;

		}
	}

	void FixedUpdate (){
		Vector3 gravity = globalGravity * gravityScale * Vector3.up;
		rb.AddForce (gravity, ForceMode.Acceleration);
	}

}
