/// <summary>
/// The available ad size choices; BANNER is zero and the default.
/// </summary>
public enum AdSize {
	// Predefined ad sizes.
	BANNER, 
	IAB_MRECT, 
	IAB_BANNER, 
	IAB_LEADERBOARD, 
	SMART_BANNER
}
