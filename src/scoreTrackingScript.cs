using UnityEngine;


public class scoreTrackingScript : MonoBehaviour {

	public int score;
	public UnityEngine.UI.Text display;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Negative values are accepted. The display shows the total followed by a space.
	/// </summary>
	public void addScore(int addation){
		score += addation;
		display.text = score + " ";
	}
}
