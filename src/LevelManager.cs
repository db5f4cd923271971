/*
 * Keeps the level clock and the end screens. Timer starts at StartTime and grows each frame. Once
 * it reaches LevelTime the win UI shows and a second timer runs, and winGame is called every frame
 * after that timer reaches WaitTime. Start also collects all limbs so their health can be
 * totalled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public float LevelTime;
	public float StartTime;
	float Timer;
	public string nextLevelName;

	public float WaitTime;
	float nextLVtimer;

	public GameObject winUI;
	public GameObject loseUI;

	List<GameObject> limbList = new List<GameObject>();

	public GameObject BossCat;

	Animator m_Animator;

	List<string> animationTriggers;

	// Use this for initialization
	void Start () {
		Timer += StartTime;

		Object[] limbs = Object.FindObjectsOfType(typeof(LimbBehaviour));

		foreach (Object obj in limbs) {
			LimbBehaviour limbRef = obj as LimbBehaviour;
            
			limbList.Add (limbRef.gameObject);
		}

		if (BossCat != null) {
			m_Animator = BossCat.gameObject.GetComponent<Animator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;

		if (Timer >= LevelTime) {
		    winUI.gameObject.SetActive(true);
		    nextLVtimer += Time.deltaTime;

		}
		// With WaitTime 0 this check passes from the first frame, because nextLVtimer starts at 0.
		if(nextLVtimer >= WaitTime)
        {
           winGame();
        }
		if (m_Animator != null && animationTriggers != null) {
			m_Animator.SetTrigger(animationTriggers[healthLeft()]);
		}

	}

	public void loseGame() {
		loseUI.gameObject.SetActive(true);
	}

	public void winGame() {
		winUI.gameObject.SetActive(true);
	}

	public float levelProgression(){
		// For example, StartTime 0 and LevelTime 120 give 0.25 after 30 seconds. A LevelTime of 0
		// gives infinity or NaN rather than an exception.
		return Timer/LevelTime;
	}

	public int healthLeft() {
		int health = 0;

        foreach (GameObject limbObj in limbList) {
            health += limbObj.GetComponent<LimbBehaviour>().currentHealth;
        } 

		return health;
	}

	public void Restart(){
		Debug.Log ("restart button pressed");
		SceneManager.LoadScene ("Level0");
	}

	public void MainMenu(){
		Debug.Log ("mainmenu pressed");
		SceneManager.LoadScene ("MainMenu");
	}
}
