/*
 * Hides the first active object tagged PauseButton, if there is one.
 */
using UnityEngine;

public static class VisualUtils {

	public static void HidePause(){
		GameObject pause = GameObject.FindGameObjectWithTag ("PauseButton");
		if (pause != null)
			pause.SetActive (false);
	}
}
