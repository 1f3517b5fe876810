namespace ChartboostSDK
{
	// A class strictly used to enum the click errors that can happen.
	public enum CBClickError
	{
		/// <summary>
		/// No explicit values, so members count from 0 in the order shown.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

	// Types and thresholds used to manage reached levels within CharboostSDK
	public enum CBLevelType
	{
		/// <summary>
		/// Values start at 1, so a CBLevelType of 0 names no member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,				/// Highest level a user has reached in your game that is considered a skillful achievement, requiring some improvement from an apprentice level.
		CURRENT_AREA = 2,						/// Area a user is in the game, value one of the highest if your game has levels that are considered areas.
		CHARACTER_LEVEL = 3,					/// Current character's level, if it is applicable for this level to have a context with its value ex. RPG games.
		OTHER_SEQUENTIAL = 4,					/// Other measures of reached levels that do not fill any of the above reached level types, and are considered sequential.
		OTHER_NONSEQUENTIAL = 5					/// Other measures of reached levels that do not fill any of the above reached level types, but are considered non-sequential.
	}

	// Determines whether the user has given their consent for behavioral data usage in the PID consent data structure in 'didReceiveInterstitial:withLocation'.
	public enum CBPIDataUseConsent
	{
		/// <summary>
		/// Unknown is -1 to keep it apart from the 0 and 1 answers. A raw consent integer of 0 or 1
		/// casts straight to NoBehavioral or YesBehavioral.
		/// </summary>
		Unknown = -1,
		NoBehavioral = 0,
		YesBehavioral = 1
	}

	// Determines status bar behavior on iPhone X when using the WebViewController.
	public enum CBStatusBarBehavior
	{
		Ignore,				// Ignore the safe area.
		RespectButtons,		// Do not overlap the "back" or "close" buttons.
		Respect,			// Do not overlap both close and back buttons or the status bar.
	}
}
