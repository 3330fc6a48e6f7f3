using UnityEngine;

/// <summary>
/// Aims the camera at its target's ITargetable point, or at its position where it has none.
/// </summary>
public class CameraMovement : MonoBehaviour {

	public enum Mode {FOLLOW, ROTATE}

	public Mode 		mode;
	public GameObject 	target;

	void Start(){
		target = GameUtils.PlayerScript.gameObject;
	}

	// On a massive planet the planet's mode, elsewhere FOLLOW.
	public void SetCameraMode(bool massive, Mode planetMode){
		mode = massive ? planetMode : Mode.FOLLOW;
	}

	public void SetTarget(GameObject newTarget){
		target = newTarget;
	}

	void LateUpdate(){
		if (target == null)
			return;
		ITargetable targetable = target.GetComponent<ITargetable> ();
		Vector3 aim = targetable != null ? targetable.GetTarget () : target.transform.position;
		transform.position = new Vector3 (aim.x, aim.y, transform.position.z);

		// In ROTATE the camera turns with the hero over the planet.
		Player player = target.GetComponent<Player> ();
		if (mode == Mode.ROTATE && player != null && player.GetPlanetT () != null) {
			transform.rotation = GameUtils.RotationOverPlanet (player.GetPlanetT ().position, player.transform.position);
		} else {
			transform.rotation = Quaternion.identity;
		}
	}
}
