/*
 * Hides the nine cat objects on the player at start. Fields left unassigned are skipped, and
 * AllCats is not touched here.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	public GameObject RAcat1;
	public GameObject RAcat2;
	public GameObject RLcat1;
    public GameObject RLcat2;
	public GameObject LAcat1;
    public GameObject LAcat2;
	public GameObject LLcat1;
    public GameObject LLcat2;
    public GameObject TorsoCat;

    public List<GameObject> AllCats;

	// Use this for initialization
	void Start () {
		// The array is built in Start, so it reads the values set in the inspector before play.
		GameObject[] cats = {RAcat1, RAcat2, RLcat1, RLcat2, LAcat1, LAcat2, LLcat1, LLcat2, TorsoCat};
		foreach (GameObject obj in cats) {
			if (obj) {
				obj.SetActive (false);
			}
		}

	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
