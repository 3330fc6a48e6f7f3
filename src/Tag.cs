/// <summary>
/// Tag names the game compares with GameObject.tag and searches by; they must equal the scene's
/// tags exactly.
/// </summary>
public static class Tag {
	public const string PLANET 				= "Planet";
	public const string PLANETOID 			= "Planetoid";
	public const string PLATFORM 			= "Platform";
	public const string ASTEROID 			= "Asteroid";
	public const string MINE 				= "Mine";
	public const string PLANET_CONTAINER 	= "PlanetContainer";
	public const string ATMOS 				= "Atmosphere";
}
