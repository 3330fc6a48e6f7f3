using UnityEngine;

public class Sound : MonoBehaviour {

	public enum Clips {DISCOVER, MUERTE, JUMP, LAND, ATMOSPHERE, SPRING}

	// One per clip, set in the scene. The art is missing: the slots stay blank.
	public AudioClip[] clips = new AudioClip[6];

	public void Play(Clips clip){
		GetComponent<AudioSource> ().PlayOneShot (clips [(int)clip]);
	}
}
