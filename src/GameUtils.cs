using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameUtils {

	public static bool IsBossLevel {
		get { return System.Array.IndexOf (LevelConfig.BOSS_LEVELS, SceneManager.GetActiveScene ().name) >= 0; }
	}

	// The scene's scripts, looked up by their objects' tags.
	public static Sound SoundScript {
		get { return GameObject.FindGameObjectWithTag ("Sound").GetComponent<Sound> (); }
	}

	public static PlayerHud PlayerHudScript {
		get { return GameObject.FindGameObjectWithTag ("PlayerHud").GetComponent<PlayerHud> (); }
	}

	public static Player PlayerScript {
		get { return GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> (); }
	}

	public static CameraMovement CameraMScript {
		get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraMovement> (); }
	}

	// Stands a sprite upright on the planet: its up along planet to pos.
	public static Quaternion RotationOverPlanet(Vector3 planetPos, Vector3 pos){
		return Quaternion.FromToRotation (Vector3.up, pos - planetPos);
	}

	// The hero is farther from the planet's centre than the other object, by more than the margin.
	public static bool IsOverInPlanetBCollider(Transform hero, Transform other, Vector3 planetPos, float margin){
		return (hero.position - planetPos).magnitude - (other.position - planetPos).magnitude > margin;
	}

	// The first position is farther from the planet's centre than the second: dropping.
	public static bool IsOverInPlanet(Vector3 prevPos, Vector3 pos, Vector3 planetPos){
		return (prevPos - planetPos).magnitude > (pos - planetPos).magnitude;
	}
}
