/*
 * Tracks whether the asteroid is in an atmosphere: set on entering, cleared on leaving, an object
 * tagged ATMOS.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {

	private bool inAtm;

	public bool isInAtm(){
		return inAtm;
	}

	void OnTriggerEnter(Collider other){
		if (other.HasTag (Tag.ATMOS))
			inAtm = true;
	}

	void OnTriggerExit(Collider other){
		if (other.HasTag (Tag.ATMOS))
			inAtm = false;
	}

	void Kill(){
		Destroy (gameObject);
	}
}
