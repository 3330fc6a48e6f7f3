using UnityEngine;

/// <summary>
/// A planet's settings, set per planet in the scene.
/// </summary>
public class Planet : MonoBehaviour {

	public enum Direction {FREE, RIGHT, LEFT}

	public bool 					isMasive;
	public Direction 				direction;
	public CameraMovement.Mode 		cameraMode;
}
