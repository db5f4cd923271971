// The start: does Unity's part. Loads MainMenu, then reads commands, one a line:
// "wait S" runs S seconds of frames; a key name presses that key; any other word clicks the
// button of that name, with a whole number as its argument where one is given.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;

public static class Play {
	static Play () {
		SceneManager.build = Scenes.Build;
	}

	public static void Frame () {
		Engine.Step (0.02f);
		Contacts.Step ();
	}

	// 50 frames a second
	public static void Run (float seconds) {
		for (int i = 0; i < Math.Round (seconds * 50); i++) {
			Frame ();
		}
	}

	public static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Frame ();
	}

	// a UI click: the method is called on the scene's objects that have it
	public static void Click (string method, object arg = null) {
		foreach (GameObject go in Engine.scene.Where (g => g.activeInHierarchy).ToArray ()) {
			go.SendMessage (method, arg);
		}
	}

	static void Main () {
		Load ("MainMenu");
		Report ();
		string line;
		while (!Application.quitAsked && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "wait" && words.Length > 1) {
				Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else {
				if (Enum.TryParse (words [0], out KeyCode key) && Enum.IsDefined (key)) {
					Engine.Press (key);
				} else {
					Click (words [0], words.Length > 1 ? int.Parse (words [1]) : null);
				}
				// a scene that loads at the end of this frame starts in the next
				bool loads = SceneManager.asked != null;
				Frame ();
				if (loads) {
					Frame ();
				}
			}
			Report ();
		}
	}

	static string On (bool on) {
		return on ? "on" : "off";
	}

	// what a player would see
	static void Report () {
		string[] ui = { "main panel", "level select", "credits", "comic", "win UI", "lose UI" };
		Console.WriteLine ($"== {SceneManager.loaded} at {Time.time:0.00}s, shown: {string.Join (", ", ui.Where (n => GameObject.Find (n)))}");
		LevelManager level = Object.FindObjectOfType<LevelManager> ();
		if (level) {
			Animator poses = GameObject.Find ("Main").GetComponent<Animator> ();
			HipBehaviour hips = Object.FindObjectOfType<HipBehaviour> ();
			var limbs = Object.FindObjectsOfType (typeof(LimbBehaviour)).Cast<LimbBehaviour> ();
			Console.WriteLine ("limbs: " + string.Join (", ", limbs.Select (l => $"{l.gameObject.name} {l.currentHealth} hp, {l.CatHooks.Count (h => h.activeSelf)} hook cats")));
			Console.WriteLine ($"boss HP {Object.FindObjectOfType<CatBossScript> ().GetComponent<Animator> ().GetInteger ("HP")}, sleep {On (GameObject.Find ("sleep"))}, sweat {On (GameObject.Find ("sweat"))}, clock {GameObject.Find ("needle").transform.rotation.eulerAngles.z:0}°, "
				+ $"hips {On (poses.GetBool (hips.rightStr))}/{On (poses.GetBool (hips.leftStr))}, lamp gravity {On (Object.FindObjectOfType<BishScript> ().GetComponent<Rigidbody> ().useGravity)}, score \"{Object.FindObjectOfType<scoreTrackingScript> ().display.text}\"");
			var cats = Object.FindObjectsOfType (typeof(CatBasicAIBehaviour)).Cast<CatBasicAIBehaviour> ();
			Console.WriteLine ("cats: " + string.Join (", ", cats.Select (c => (c.Dead ? "dead" : c.GetComponentInChildren<Animator> ().GetBool ("Climb") ? "climbing" : "walking") + $" at x {c.transform.position.x:0.0}")));
		}
		if (AudioSource.heard.Count > 0) {
			Console.WriteLine ("sounds: " + string.Join (", ", AudioSource.heard.Select (c => c.name)));
			AudioSource.heard.Clear ();
		}
	}
}
