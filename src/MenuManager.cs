/*
 * Handles the menu buttons. The go methods show exactly one of three panels, taken by index from
 * panelList, and spawn a copy of Clicking_Sound. The start methods load scenes by name, and
 * quitGame exits.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

enum menuState{
	mainMenu, 
	levelSelect
}

public class MenuManager : MonoBehaviour {

	public GameObject 						Clicking_Sound;

	public GameObject comic;
	public List<GameObject> panelList;

    // Use this for initialization
    void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void goLevelSelect(){
       // Index 0 is the main menu, 1 is level select and 2 is credits, matching the method names.
       // panelList needs at least three entries.
       panelList[0].gameObject.SetActive(false);
	   panelList[1].gameObject.SetActive (true);
	   panelList[2].gameObject.SetActive (false);
		
		Instantiate (Clicking_Sound);
	}
	public void goMainMenu(){
		panelList[0].gameObject.SetActive (true);
	    panelList[1].gameObject.SetActive (false);
	    panelList[2].gameObject.SetActive (false);

		Instantiate (Clicking_Sound);
	}

	public void goCredits(){
        panelList[0].gameObject.SetActive (false);
        panelList[1].gameObject.SetActive (false);
        panelList[2].gameObject.SetActive (true);

		Instantiate (Clicking_Sound);
		
	}

	public void quitGame(){
		Application.Quit ();
	}

	public void killSelf(){
		comic.gameObject.SetActive (false);
	}

	public void startlevel0(){
		SceneManager.LoadScene ("Level0");
		
		Instantiate (Clicking_Sound);
	}
	/// <summary>
	/// Only startlevel0 spawns the click sound; levels 1 to 5 load without it.
	/// </summary>
	public void startlevel1(){
		SceneManager.LoadScene ("Level1");
	}
	public void startlevel2(){
		SceneManager.LoadScene ("Level2");
	}
	public void startlevel3(){
		SceneManager.LoadScene ("Level3");
	}
	public void startlevel4(){
		SceneManager.LoadScene ("Level4");
	}
	public void startlevel5(){
		SceneManager.LoadScene ("Level5");
	}
}
