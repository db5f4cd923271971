/*
 * Controls one limb of the player. Its key plays an animation with a chance that drops as the limb
 * is hurt, and it reopens a short hit window that catBody checks before killing a cat. OnAttacked
 * costs one health, reveals the next cat hook and raises the global HP-loss event.
 */
using UnityEngine;


public class LimbBehaviour : MonoBehaviour {
    public KeyCode trigger;

    // BISH hard coded
    private Animator m_Animator;

    public int currentHealth;
    public int MaxHealth;
    public string animationTrigger;

    // Cat hook activation
    public GameObject[] CatHooks;
    private int damageCount;

	public float hitwindow = 0.3f;
	public float activeHitWindow = 0.3f;

	// Audio
	public AudioSource Limb_Audio;
	public AudioClip[] Limb_AudioList;


	// physical limbs
	public GameObject[] physicalLimbs;

    // Use this for initialization
    void Start () {

        currentHealth = MaxHealth;

        GameObject player = GameObject.Find ("Main");
        m_Animator = player.gameObject.GetComponent<Animator> ();


        foreach (GameObject hook in CatHooks) {
            if (!hook) {
                Debug.LogWarning ("CatHooks broken reference");
            }
            if (hook) {

                hook.SetActive (false);
            }
        }

		foreach (GameObject phy in physicalLimbs) {
		}
    }
	
	// Update is called once per frame
	void Update () {
		if (currentHealth < 0) {
			currentHealth = 0;
		}

        // current health to chance
		float Hchance = (10-(MaxHealth * 2  - currentHealth * 2)) / 10f + .0001f;

		// The chance falls by 0.2 for each missing health point. With MaxHealth 3, full health
		// gives 1.0001 so the key always works, health 2 gives 0.8001 and health 0 gives 0.4001.
		if (Input.GetKeyDown (trigger) 
            && Random.value < Hchance) {
            playAnimation();

			if (Limb_AudioList != null && Limb_AudioList.Length >0) {
				int clip = Random.Range (0, Limb_AudioList.Length);

				Limb_Audio.PlayOneShot (Limb_AudioList [clip]);
			}

			// reset the time window
			activeHitWindow = hitwindow;
        }

		// decrement the hit window
		activeHitWindow -= Time.deltaTime;
    }

	/// <summary>
	/// The window is reset to hitwindow on each successful key press and counts down every frame.
	/// </summary>
	public bool IsOnHitWindow(){
		return activeHitWindow > 0.0f;
	}

	public bool PhysicalBelongToLimb(GameObject phy){
		foreach (GameObject match in physicalLimbs) {
			if (match == phy) {
				return true;
			}
		}

		return false;
	}

    void playAnimation() {
        m_Animator.SetTrigger (animationTrigger);
    }

    public void OnAttacked(){

		// skip if no health left
		if (currentHealth == 0) {
			return;
		}

        currentHealth -= 1;

        // Only the first CatHooks.Length attacks activate a hook and send the HP-loss event. With
        // 2 hooks, a third attack still lowers health but sends no event.
        if (damageCount < CatHooks.Length) { 
            // animation for loss of health
            if (CatHooks[damageCount]) {
                CatHooks[damageCount].SetActive (true);
            }
            damageCount++;
			GlobalEvents.SendHPLossEvent ();
        }


    }
}
