/*
 * Plays the slap sound when a cat is knocked off and runs the losing sequence. Death stops every
 * AudioSource on this object, freezes each catBody's Animator and the AI on its parent, then after
 * 2 seconds AfterDeath shows the lose screen.
 */
using UnityEngine;

public class CatHitScript : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] slap;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayHitScript(){
		if (slap != null && slap.Length > 0) {
			int clip = Random.Range(0, slap.Length);
			
			AudioClip myClip = slap [clip];
			if (myClip && audioSource) {
				audioSource.PlayOneShot (myClip);
			}
		}
	}

	public void Death()
	{
		// mute the main track
		AudioSource[] audio_sources = GetComponents<AudioSource> ();
		foreach (AudioSource src in audio_sources) {
			src.Stop ();
		}

		// disable cat stuff
		Object[]  catBodyList = FindObjectsOfType (typeof (catBody));

		foreach (Object obj in catBodyList) {
			catBody casted_ptr = obj as catBody;

			casted_ptr.GetComponent<Animator> ().enabled = false;
			casted_ptr.transform.parent.GetComponent<CatBasicAIBehaviour> ().enabled = false;
		}
		// Invoke finds the method by its name string, so renaming AfterDeath breaks the delayed
		// call.
		Invoke ("AfterDeath", 2.0f);
	}

	public void AfterDeath()
	{
		FindObjectOfType<LevelManager> ().loseGame ();
	}
		
}
