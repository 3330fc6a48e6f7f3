using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for one run: builds a small level in code, as a scene would hold it,
/// then runs it frame by frame and touches the screen at the moments it chooses.
/// </summary>
public static class Level {

	// Two small planets and a massive one on one line, the hero on top of the first.
	public static GameObject Build(){
		NewPlanet(new Vector3 (0, 0, 0), 6, false);
		NewPlanet(new Vector3 (0, -25, 0), 6, false);
		GameObject massive = NewPlanet(new Vector3 (0, 32, 0), 18, true);

		GameObject platform = Sphere ("Platform", Tag.PLATFORM, new Vector3 (0, 20, 0), 2, true);
		platform.layer = 11;
		platform.AddComponent<Platform> ();
		platform.transform.parent = massive.transform;
		Sphere ("Mine", Tag.MINE, new Vector3 (-5.7f, 25.3f, 0), 1, false).transform.parent = massive.transform;

		new GameObject ("Sound") { tag = "Sound" }.AddComponent<AudioSource> ().gameObject.AddComponent<Sound> ();
		new GameObject ("PlayerHud") { tag = "PlayerHud" }.AddComponent<PlayerHud> ();
		new GameObject ("Camera") { tag = "MainCamera" }.AddComponent<CameraMovement> ().transform.position = new Vector3 (0, 0, -10);
		new GameObject ("TouchEventManager").AddComponent<TouchEventManager> ();
		new GameObject ("AdMob") { tag = "AdMobObject" }.AddComponent<AdUtils> ();

		GameObject hero = Sphere ("Hero", "Player", new Vector3 (0, 3.5f, 0), 1, false);
		hero.AddComponent<Rigidbody> ();
		hero.AddComponent<ConstantForce> ();
		hero.AddComponent<TrailRenderer> ();
		GameObject sprite = Sphere ("PlayerAnimation", "Untagged", hero.transform.position, 1, false);
		sprite.AddComponent<Animator> ();
		sprite.AddComponent<SpriteRenderer> ();
		sprite.transform.parent = hero.transform;
		new GameObject ("Halo").transform.parent = hero.transform;
		hero.AddComponent<Player> ();
		return hero;
	}

	// A planet of that size in world units, with its atmosphere.
	static GameObject NewPlanet(Vector3 position, float size, bool massive){
		GameObject planet = Sphere ("Planet", Tag.PLANET, position, size, false);
		Planet settings = planet.AddComponent<Planet> ();
		settings.isMasive = massive;
		if (massive) {
			settings.direction = Planet.Direction.RIGHT;
			settings.cameraMode = CameraMovement.Mode.ROTATE;
		}
		Sphere ("Atmosphere", Tag.ATMOS, position, size * 2, true).transform.parent = planet.transform;
		return planet;
	}

	static GameObject Sphere(string name, string tag, Vector3 position, float size, bool trigger){
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.position = position;
		go.transform.localScale = new Vector3 (size, size, size);
		go.AddComponent<SphereCollider> ().isTrigger = trigger;
		return go;
	}

	static void Main(){
		SceneManager.LoadScene ("Level1");
		Player player = Build ().GetComponent<Player> ();
		Config.LOG = true;
		Config.LOG_DETAIL = true;

		Run (player, 5.6f);
		// A jump held for a while, then a second tap to fly out of the atmosphere.
		Input.touchCount = 1;
		Run (player, 0.3f);
		Input.touchCount = 0;
		Run (player, 0.04f);
		Input.touchCount = 1;
		Run (player, 0.1f);
		Input.touchCount = 0;
		Run (player, 8f);
	}

	// Runs the frames, printing what the hero and the camera do now and then.
	static void Run(Player player, float seconds){
		for (float t = 0; t < seconds - 0.01f; t += Engine.FRAME) {
			Engine.Run (Engine.FRAME);
			if (Math.Round (Time.time / Engine.FRAME) % 25 == 0)
				Console.WriteLine ("{0,5:F1}s {1,-11} hero {2} planet {3} camera {4}", Time.time, player.GetStatus (),
					player.transform.position, player.GetPlanet (), GameUtils.CameraMScript.transform.position);
		}
	}
}
