/*
 * Keeps the identifier strings for achievements and leaderboards in one static class with no state
 * or methods, so other code can refer to them by name and not by literal text.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;


public static class LeaderboardManager { 
	/// <summary>
	/// Each const is compiled into the code that reads it, so changing a value means rebuilding
	/// those callers too.
	/// </summary>
	public const string achievement_bad_luck = "YOUR_ACHIEVEMENT_ID_BAD_LUCK";
	public const string achievement_warrior_lvl1 = "YOUR_ACHIEVEMENT_ID_WARRIOR_LVL1";
	public const string achievement_warrior_lvl2 = "YOUR_ACHIEVEMENT_ID_WARRIOR_LVL2";
	public const string achievement_warrior_lvl3 = "YOUR_ACHIEVEMENT_ID_WARRIOR_LVL3";
	public const string achievement_hard_worker = "YOUR_ACHIEVEMENT_ID_HARD_WORKER";
	public const string achievement_perfect = "YOUR_ACHIEVEMENT_ID_PERFECT";
	public const string achievement_primordial_deity = "YOUR_ACHIEVEMENT_ID_PRIMORDIAL_DEITY";
	public const string achievement_curious = "YOUR_ACHIEVEMENT_ID_CURIOUS";
	public const string achievement_mother_of_dragons = "YOUR_ACHIEVEMENT_ID_MOTHER_OF_DRAGONS";
	public const string achievement_space_fisher = "YOUR_ACHIEVEMENT_ID_SPACE_FISHER";
	public const string achievement_light_chaser = "YOUR_ACHIEVEMENT_ID_LIGHT_CHASER";
	public const string achievement_light_goddess = "YOUR_ACHIEVEMENT_ID_LIGHT_GODDESS";
	public const string achievement_light_conqueror = "YOUR_ACHIEVEMENT_ID_LIGHT_CONQUEROR";
	public const string achievement_fire_unlocked = "YOUR_ACHIEVEMENT_ID_FIRE_UNLOCKED";

	/// <summary>
	/// Leaderboard identifiers, one for each of two boards, kept apart from the achievement
	/// identifiers above.
	/// </summary>
	public const string leaderboard_normal = "YOUR_LEADERBOARD_ID_NORMAL";
	public const string leaderboard_hard = "YOUR_LEADERBOARD_ID_HARD";
}
