using UnityEngine;

public class Sound : MonoBehaviour {

	public enum Clips {DISCOVER, MUERTE, JUMP, LAND, ATMOSPHERE, SPRING}

	// Set in the scene, one per clip.
	public AudioClip[] clips = new AudioClip[6];

	public void Play(Clips clip){
		GetComponent<AudioSource> ().PlayOneShot (clips [(int)clip]);
	}
}
