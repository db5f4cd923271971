// The scenes, built in code as Unity loads them from the scene files; art and sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// the bed, around Main
	public const float HalfWidth = 2f;
	public const float ClimbTime = 1f;

	/// <summary>
	/// "MainMenu" builds the menu and any other name builds the one level layout below, so
	/// "Level0", "Level2" and "Level3" give the same objects and differ only in
	/// SceneManager.loaded.
	/// </summary>
	public static void Build (string name) {
		if (name == "MainMenu") {
			Menu ();
		} else {
			Level ();
		}
	}

	/// <summary>
	/// Each new GameObject joins Engine.scene at once. While Engine.Load runs this builder, its
	/// loading flag makes Awaken return, so no Awake fires until the whole scene exists; an object
	/// made with active false is skipped then and wakes when SetActive(true) is later called on it.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Passing "Untagged", as the lamp does, keeps GameObject's default tag, so only the Collider
	/// is added.
	/// </summary>
	static GameObject Tagged (string name, string tag, float x = 0, float y = 0) {
		GameObject go = Make (name, x, y);
		go.tag = tag;
		go.AddComponent<Collider> ();
		return go;
	}

	static void Menu () {
		MenuManager menu = Make ("menu").AddComponent<MenuManager> ();
		// Only the main panel starts active; MenuButtonsShowTheirPanels expects the buttons to
		// show one of the three at a time.
		menu.panelList = new List<GameObject> { Make ("main panel"), Make ("level select", active: false), Make ("credits", active: false) };
		menu.comic = Make ("comic");
		GameObject click = Make ("click sound");
		click.AddComponent<AudioSource> ().clip = new AudioClip ("click");
		// Engine.Prefab takes the sound object out of the scene before Load wakes it, so its clip
		// does not play at load; a copy made by Instantiate joins the scene and, having a clip,
		// plays "click" as it wakes.
		menu.Clicking_Sound = Engine.Prefab (click);
	}

	static void Level () {
		GameObject main = Make ("Main");
		main.AddComponent<Animator> ();
		List<GameObject> limbs = new List<GameObject> ();
		List<GameObject> hooks = new List<GameObject> ();
		AudioClip swish = new AudioClip ("swish");
		// Each entry is name, key, animation trigger and position: arms at y 1 with x ±1, legs at
		// y -1 with x ±1.5, the right side at positive x.
		var sides = new[] { ("right arm", KeyCode.P, "RightArm", 1f, 1f), ("left arm", KeyCode.Q, "LeftArm", -1f, 1f),
			("right leg", KeyCode.L, "RightLeg", 1.5f, -1f), ("left leg", KeyCode.A, "LeftLeg", -1.5f, -1f) };
		foreach (var (name, key, trigger, x, y) in sides) {
			GameObject go = Make (name, x, y);
			LimbBehaviour limb = go.AddComponent<LimbBehaviour> ();
			limb.trigger = key;
			limb.animationTrigger = trigger;
			limb.MaxHealth = 2;
			limb.CatHooks = new[] { Make (name + " cat 1", x, y), Make (name + " cat 2", x, y) };
			// The one physical part carries the "physical" tag and a Collider at the limb's
			// position.
			limb.physicalLimbs = new[] { Tagged (name + " part", "physical", x, y) };
			limb.Limb_Audio = go.AddComponent<AudioSource> ();
			limb.Limb_AudioList = new[] { swish };
			limbs.Add (go);
			// Hooks go in two a limb in the order of sides, so indexes 0–1 are the right arm's,
			// 2–3 the left arm's, 4–5 the right leg's and 6–7 the left leg's, which the
			// assignments below rely on.
			hooks.AddRange (limb.CatHooks);
		}
		PlayerController player = main.AddComponent<PlayerController> ();
		player.RAcat1 = hooks [0];
		player.RAcat2 = hooks [1];
		player.LAcat1 = hooks [2];
		player.LAcat2 = hooks [3];
		player.RLcat1 = hooks [4];
		player.RLcat2 = hooks [5];
		player.LLcat1 = hooks [6];
		player.LLcat2 = hooks [7];
		// AllCats is the same list object as hooks, not a copy.
		player.AllCats = hooks;

		HipBehaviour hips = Make ("hips").AddComponent<HipBehaviour> ();
		hips.Rtrigger = KeyCode.O;
		hips.Ltrigger = KeyCode.W;
		// These are Animator bool names on Main, which Report reads through hips.rightStr and
		// hips.leftStr.
		hips.rightStr = "RightHip";
		hips.leftStr = "LeftHip";

		Tagged ("bed", "bed");
		Tagged ("bed edge", "bedEdge");
		Tagged ("bed top", "bedTop");

		// the cat prefab: the AI on top, the body that climbs and falls below it
		GameObject cat = Make ("Cat");
		CatBasicAIBehaviour ai = cat.AddComponent<CatBasicAIBehaviour> ();
		ai.speed = 3;
		// the AI's own gravity, scaled by gravityScale, stands for the engine's
		cat.AddComponent<Rigidbody> ().useGravity = false;
		ai.Cat_Audio = cat.AddComponent<AudioSource> ();
		ai.Cat_Spawn_AudioList = new[] { new AudioClip ("meow") };
		GameObject body = Make ("body");
		// The body is parented after Make puts both at the origin, so it sits on the cat;
		// parenting does not move it, and the cat's position setter carries it from then on.
		body.transform.parent = cat.transform;
		body.AddComponent<catBody> ();
		body.AddComponent<Animator> ();
		body.AddComponent<Collider> ();
		Rigidbody rb = body.AddComponent<Rigidbody> ();
		rb.useGravity = false;
		rb.isKinematic = true;
		// Prefab removes the cat and its body from the scene, so the template gets no Start or
		// Update and FindObjectOfType<CatBasicAIBehaviour> sees only clones.
		Engine.Prefab (cat);

		GameObject spawner = Make ("spawner");
		WaveSpawner waves = spawner.AddComponent<WaveSpawner> ();
		waves.spawnPoints = new List<GameObject> { Make ("left spawn", -8), Make ("right spawn", 8) };
		waves.SpawnRate = 3;
		waves.SpawnDiviation = 0.5f;
		// SpawnIntervalShrinksByHazardLevel shows how these combine: with SpawnRate 4, no
		// deviation and hazardLevel 1, spawns come at 0, 3 and 5 seconds.
		waves.hazardLevel = 0.05f;
		waves.spawnObj = cat;

		GameObject level = Make ("level");
		LevelManager manager = level.AddComponent<LevelManager> ();
		manager.LevelTime = 30;
		manager.WaitTime = 1;
		manager.winUI = Make ("win UI", active: false);
		manager.loseUI = Make ("lose UI", active: false);
		manager.BossCat = Make ("boss cat");
		manager.BossCat.AddComponent<CatBossScript> ();
		// The boss's HP is the Animator integer "HP", starting at 8; the tests expect each HP loss
		// event to take one off.
		manager.BossCat.AddComponent<Animator> ().SetInteger ("HP", 8);

		ClockScript clock = Make ("clock").AddComponent<ClockScript> ();
		clock.levelManager = level;
		clock.needle = Make ("needle");
		clock.spawners = new List<GameObject> { spawner };

		HeadFXScript head = Make ("head").AddComponent<HeadFXScript> ();
		head.m_FxSleep = Make ("sleep");
		head.m_FxSweat = Make ("sweat", active: false);

		GameObject audio = Make ("game audio");
		CatHitScript hit = audio.AddComponent<CatHitScript> ();
		hit.audioSource = audio.AddComponent<AudioSource> ();
		// The clip is set while Awaken is held off, so Engine.Load's wake-up plays "music" once;
		// no other source here is built with a clip.
		hit.audioSource.clip = new AudioClip ("music");
		hit.slap = new[] { new AudioClip ("slap") };

		PlayerManager players = Make ("player manager").AddComponent<PlayerManager> ();
		players.myLimbs = limbs;
		players.levelmanager = level;

		GameObject camera = Make ("camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 2, -10);
		// With the "MainCamera" tag set above, Camera.main finds this Camera.
		camera.AddComponent<Camera> ();
		CameraController view = camera.AddComponent<CameraController> ();
		view.target = main;
		view.cameraOffset = new Vector3 (0, 1, 0);

		GameObject score = Make ("ScoreTracker");
		score.AddComponent<scoreTrackingScript> ().display = score.AddComponent<Text> ();

		// the prop on the right bedside
		GameObject lamp = Tagged ("lamp", "Untagged", 3);
		lamp.AddComponent<BishScript> ();
		// Gravity starts off; PropFallsFromAnyContactButTheBed expects a contact with anything but
		// the bed to turn it on.
		lamp.AddComponent<Rigidbody> ().useGravity = false;
	}
}
