// One short test a job of shared/jobs.md, then the rules that the jobs rest on. Each runs the scripts
// on the engine stand-in, in the scenes as the start builds them, with the start's contacts.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// the stand-in's scene is static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static T Find<T> () where T : Object {
		return Object.FindObjectOfType<T> ();
	}

	static bool Shown (string name) {
		// GameObject.Find gives null for a missing or inactive object, and the bool conversion
		// turns that into false.
		return GameObject.Find (name);
	}

	static int Heard (string clip) {
		return AudioSource.heard.Count (c => c.name == clip);
	}

	static LimbBehaviour Limb (string name) {
		return GameObject.Find (name).GetComponent<LimbBehaviour> ();
	}

	static LimbBehaviour[] Limbs () {
		return Object.FindObjectsOfType (typeof(LimbBehaviour)).Cast<LimbBehaviour> ().ToArray ();
	}

	static CatBasicAIBehaviour Cat () {
		return Find<CatBasicAIBehaviour> ();
	}

	static int BossHP () {
		return Find<CatBossScript> ().GetComponent<Animator> ().GetInteger ("HP");
	}

	static void HPLosses (int count) {
		for (int i = 0; i < count; i++) {
			// The losses are sent back to back, with no frame between them.
			GlobalEvents.SendHPLossEvent ();
		}
	}

	// Level0 with one cat, from the right
	static void OneCat () {
		// Play.Load's frame swaps in the new scene only at its end, after that frame's updates, so
		// the edits below land before any Start or Update of the level runs.
		Play.Load ("Level0");
		WaveSpawner waves = Find<WaveSpawner> ();
		// Index 0 is the spawn point at x -8.
		waves.spawnPoints.RemoveAt (0);
		waves.SpawnRate = 100;
	}

	[Fact]
	public void MenuButtonsShowTheirPanels () {
		Play.Load ("MainMenu");
		AudioSource.heard.Clear ();
		string[] panels = { "main panel", "level select", "credits" };
		foreach (var (button, panel) in new[] { ("goLevelSelect", "level select"), ("goCredits", "credits"), ("goMainMenu", "main panel") }) {
			Play.Click (button);
			Assert.Equal (new[] { panel }, panels.Where (Shown));
		}
		// One click sound for each of the three button clicks.
		Assert.Equal (3, Heard ("click"));
		Play.Click ("killSelf");
		Assert.False (Shown ("comic"));
		Play.Click ("quitGame");
		Assert.True (Application.quitAsked);
		Application.quitAsked = false;
	}

	[Fact]
	public void StartLevelLoadsAndPlaysIt () {
		Play.Load ("MainMenu");
		// Build ignores the name, so Level3 has the level layout; Run(1) loads it in its first
		// frame and leaves 49 frames for the clock to turn the needle.
		Play.Click ("startlevel3");
		Play.Run (1);
		Assert.Equal ("Level3", SceneManager.loaded);
		Assert.True (GameObject.Find ("needle").transform.rotation.eulerAngles.z > 0);
	}

	[Fact]
	public void ClockTurnsAndLevelIsWon () {
		Play.Load ("Level0");
		LevelManager level = Find<LevelManager> ();
		// A StartTime of a quarter of LevelTime, 7.5 of 30 seconds, is expected to put the needle
		// a quarter turn, 90°, after one frame.
		level.StartTime = level.LevelTime / 4;
		Play.Frame ();
		Assert.Equal (90f, GameObject.Find ("needle").transform.rotation.eulerAngles.z, 0);
		Assert.False (Shown ("win UI"));
		// The other three quarters, 22.5 seconds or 1125 frames, bring the win.
		Play.Run (level.LevelTime * 3 / 4);
		Assert.True (Shown ("win UI"));
		Assert.False (Shown ("spawner"));
	}

	[Fact]
	public void NoLivingLimbLosesThenRestartAndMainMenuLoad () {
		Play.Load ("Level2");
		// This frame runs the level's Start calls before health is set, since Play.Load's own
		// frame ran none.
		Play.Frame ();
		foreach (LimbBehaviour limb in Limbs ()) {
			limb.currentHealth = 0;
		}
		Play.Frame ();
		Assert.True (Shown ("lose UI"));
		Play.Click ("Restart");
		// Restart only asks for Level0; the next frame loads it at its end, and MainMenu below
		// works the same way.
		Play.Frame ();
		Assert.Equal ("Level0", SceneManager.loaded);
		Play.Click ("MainMenu");
		Play.Frame ();
		Assert.Equal ("MainMenu", SceneManager.loaded);
	}

	[Fact]
	public void SpawnerClonesCatsAtSpawnPoints () {
		Play.Load ("Level0");
		AudioSource.heard.Clear ();
		Play.Frame ();
		Assert.Equal ("Cat(Clone)", Cat ().gameObject.name);
		// The clone stands on one of the two spawn points, x -8 or 8.
		Assert.Equal (8f, System.Math.Abs (Cat ().transform.position.x));
		Play.Frame ();
		// The meow is first heard a frame after the clone appears.
		Assert.Equal (1, Heard ("meow"));
		Play.Run (3.5f);
		// With SpawnRate 3 and deviation 0.5, 3.5 more seconds bring exactly one more cat.
		Assert.Equal (2, Heard ("meow"));
	}

	[Fact]
	public void CatWalksClimbsAndBitesNearestLimb () {
		OneCat ();
		Play.Run (1);
		CatBasicAIBehaviour cat = Cat ();
		// Speed 3 from x 8 would put the cat at x 5 after one full second.
		Assert.InRange (cat.transform.position.x, 2f, 7.5f);
		Play.Run (1.5f);
		Assert.True (cat.GetComponentInChildren<Animator> ().GetBool ("Climb"));
		Play.Run (1);
		// Limbs() lists limbs in build order, right arm, left arm, right leg, left leg; only the
		// right leg, the limb farthest right at x 1.5, loses a point, and the biting cat is
		// destroyed.
		Assert.Equal (new[] { 2, 2, 1, 2 }, Limbs ().Select (l => l.currentHealth));
		Assert.False (cat);
	}

	[Fact]
	public void KeySwatsClimbingCatOnItsSide () {
		OneCat ();
		Play.Run (2.5f);
		CatBasicAIBehaviour cat = Cat ();
		AudioSource.heard.Clear ();
		// P is the right arm's key, on the side this cat climbs.
		Engine.Press (KeyCode.P);
		Play.Frame ();
		Assert.True (cat.Dead);
		Assert.False (cat.GetComponentInChildren<Animator> ().enabled);
		Assert.True (cat.GetComponentInChildren<catBody> ().GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (1, Heard ("swish"));
		Assert.Equal (1, Heard ("slap"));
	}

	[Fact]
	public void BiteCostsHealthAndShowsHookCat () {
		Play.Load ("Level0");
		Play.Frame ();
		LimbBehaviour limb = Limb ("left arm");
		Assert.DoesNotContain (limb.CatHooks, h => h.activeSelf);
		limb.OnAttacked ();
		Assert.Equal (1, limb.currentHealth);
		Assert.Equal (new[] { true, false }, limb.CatHooks.Select (h => h.activeSelf));
		// The first bite shows one hook cat and takes the boss from 8 to 7; the second takes it to
		// 6, and the third, with health at 0, changes neither health nor boss HP.
		Assert.Equal (7, BossHP ());
		limb.OnAttacked ();
		limb.OnAttacked ();
		Assert.Equal (0, limb.currentHealth);
		Assert.Equal (6, BossHP ());
	}

	[Fact]
	public void EighthLossKillsBossFreezesCatsThenLoses () {
		Play.Load ("Level0");
		Play.Run (1);
		CatBasicAIBehaviour cat = Cat ();
		HPLosses (8);
		Assert.Equal (0, BossHP ());
		Assert.True (GameObject.Find ("game audio").GetComponent<AudioSource> ().stopped);
		Assert.False (cat.enabled);
		Assert.False (cat.GetComponentInChildren<Animator> ().enabled);
		// The lose UI comes between 1.9 and 2.1 seconds after the eighth loss.
		Play.Run (1.9f);
		Assert.False (Shown ("lose UI"));
		Play.Run (0.2f);
		Assert.True (Shown ("lose UI"));
	}

	[Fact]
	public void HeadSweatsFromSecondLossAndCalmsAtZero () {
		Play.Load ("Level0");
		Play.Frame ();
		HPLosses (1);
		Assert.False (Shown ("sweat"));
		HPLosses (1);
		Assert.True (Shown ("sweat"));
		// Losses three to eight bring HP to 0, which hides both sweat and sleep.
		HPLosses (6);
		Assert.False (Shown ("sweat"));
		Assert.False (Shown ("sleep"));
	}

	[Fact]
	public void HipKeyTogglesItsPose () {
		Play.Load ("Level0");
		Animator poses = GameObject.Find ("Main").GetComponent<Animator> ();
		Engine.Press (KeyCode.O);
		Play.Frame ();
		Assert.True (poses.GetBool ("RightHip"));
		Assert.False (poses.GetBool ("LeftHip"));
		// A second press of O turns the pose back off.
		Engine.Press (KeyCode.O);
		Play.Frame ();
		Assert.False (poses.GetBool ("RightHip"));
	}

	[Fact]
	public void CameraLooksAtMainAndKeepsItsOffset () {
		Play.Load ("Level0");
		Transform camera = Camera.main.transform;
		// From (0, 2, -10) toward Main at the origin, LookAt's pitch is -atan2(-2, 10) × 180/π ≈
		// 11.3°.
		Assert.Equal (11.3f, camera.rotation.eulerAngles.x, 1);
		Play.Run (0.1f);
		// 3 is the camera's start height 2 plus the offset's y of 1.
		Assert.Equal (3f, camera.position.y);
	}

	[Fact]
	public void ScoreAddsUpAndShows () {
		Play.Load ("Level0");
		Play.Click ("addScore", 5);
		Play.Click ("addScore", 5);
		// Two adds of 5 show "10" followed by a space, as the script formats it.
		Assert.Equal ("10 ", Find<scoreTrackingScript> ().display.text);
	}

	[Fact]
	public void PropFallsFromAnyContactButTheBed () {
		Play.Load ("Level0");
		GameObject lamp = GameObject.Find ("lamp");
		lamp.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find ("bed"), contacts = new ContactPoint[0] });
		Assert.False (lamp.GetComponent<Rigidbody> ().useGravity);
		lamp.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find ("Main"), contacts = new ContactPoint[0] });
		Assert.True (lamp.GetComponent<Rigidbody> ().useGravity);
	}

	// the rules that the jobs rest on

	[Fact]
	public void HitChanceFallsWithHealth () {
		// Seeding makes the hit rolls repeat from run to run.
		Random.InitState (1);
		Play.Load ("Level0");
		Play.Frame ();
		LimbBehaviour limb = Limb ("left arm");
		AudioSource.heard.Clear ();
		for (int i = 0; i < 50; i++) {
			Engine.Press (KeyCode.Q);
			Play.Frame ();
		}
		// At full health every one of the 50 presses swings.
		Assert.Equal (50, Heard ("swish"));
		limb.currentHealth = 0;
		AudioSource.heard.Clear ();
		for (int i = 0; i < 50; i++) {
			Engine.Press (KeyCode.Q);
			Play.Frame ();
		}
		// At 0 health only some presses swing; the seeded run must land between 20 and 40 of 50.
		Assert.InRange (Heard ("swish"), 20, 40);
	}

	[Fact]
	public void BiteSkipsDeadLimb () {
		OneCat ();
		Play.Frame ();
		// With the right leg dead, the bite falls to the right arm, the next limb from the right
		// at x 1.
		Limb ("right leg").currentHealth = 0;
		Play.Run (3.5f);
		Assert.Equal (1, Limb ("right arm").currentHealth);
	}

	[Fact]
	public void SwatNeedsOpenWindowAndSwattedCatNeverBites () {
		OneCat ();
		// This press, before the cat climbs, does not swat it, nor does the collision sent below
		// without a fresh press; the press once it climbs does.
		Engine.Press (KeyCode.P);
		Play.Run (2.5f);
		CatBasicAIBehaviour cat = Cat ();
		cat.GetComponentInChildren<catBody> ().gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = Limb ("right arm").physicalLimbs [0] });
		Assert.False (cat.Dead);
		Engine.Press (KeyCode.P);
		Play.Run (1.5f);
		Assert.True (cat.Dead);
		// The swatted cat stays in the scene, and no limb has lost health.
		Assert.True (cat);
		Assert.All (Limbs (), l => Assert.Equal (2, l.currentHealth));
	}

	[Fact]
	public void BossDiesOnlyAtTheStepToZero () {
		Play.Load ("Level0");
		Play.Frame ();
		AudioSource music = GameObject.Find ("game audio").GetComponent<AudioSource> ();
		HPLosses (7);
		Assert.False (music.stopped);
		HPLosses (1);
		Assert.True (music.stopped);
		// The flag is cleared to show that a ninth loss does not stop the music again.
		music.stopped = false;
		HPLosses (1);
		Assert.False (music.stopped);
	}

	[Fact]
	public void HPEventOnlyWhileHooksRemain () {
		Play.Load ("Level0");
		LimbBehaviour limb = Limb ("left arm");
		// With one hook, the first bite shows it and costs boss HP; the second drops health to 0
		// with no HP event, so HP stays at 7.
		limb.CatHooks = limb.CatHooks.Take (1).ToArray ();
		Play.Frame ();
		limb.OnAttacked ();
		limb.OnAttacked ();
		Assert.Equal (0, limb.currentHealth);
		Assert.Equal (7, BossHP ());
	}

	[Fact]
	public void SpawnIntervalShrinksByHazardLevel () {
		Play.Load ("Level0");
		WaveSpawner waves = Find<WaveSpawner> ();
		waves.SpawnRate = 4;
		waves.SpawnDiviation = 0;
		waves.hazardLevel = 1;
		AudioSource.heard.Clear ();
		// spawns at once, then after 3 and 2 seconds
		foreach (var (seconds, cats) in new[] { (2.9f, 1), (0.3f, 2), (1.7f, 2), (0.3f, 3) }) {
			Play.Run (seconds);
			Assert.Equal (cats, Heard ("meow"));
		}
	}
}
