/*
 * Keeps the last planet and a run timer that adds frame time once StartTimeCount is called.
 */
using UnityEngine;

public class PlayerHud : MonoBehaviour {

	public float 		time;
	public Transform 	lastPlanet;
	private bool 		counting;

	public void StartTimeCount(){
		counting = true;
	}

	public void UpdateLastPlanet(Transform planet){
		lastPlanet = planet;
	}

	void Update(){
		if (counting)
			time += Time.deltaTime;
	}
}
