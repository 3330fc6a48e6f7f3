using UnityEngine;

/// <summary>
/// The game's saved data.
/// </summary>
public static class GameData {

	// Ads stay on where nothing is saved.
	public static void InitAddMode(){
		Config.AD_MOB = PlayerPrefs.GetInt ("AdMob", 1) == 1;
	}
}
