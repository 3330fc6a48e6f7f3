/*
 * Scene name lists; IsActualNotElegibleForAds is true when the active scene is Menu or Tutorial.
 */
using UnityEngine.SceneManagement;

public static class LevelConfig {

	public static readonly string[] NO_ADS_LEVELS 	= {"Menu", "Tutorial"};
	public static readonly string[] BOSS_LEVELS 	= {"Boss"};

	public static bool IsActualNotElegibleForAds(){
		return System.Array.IndexOf (NO_ADS_LEVELS, SceneManager.GetActiveScene ().name) >= 0;
	}
}
