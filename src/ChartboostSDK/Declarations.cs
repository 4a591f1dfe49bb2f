/*
 * Declares three enums: level types numbered from 1 upward, click error kinds, and status bar
 * handling choices.
 */
namespace ChartboostSDK
{
	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1, 
		CURRENT_AREA, 
		CHARACTER_LEVEL, 
		OTHER_SEQUENTIAL, 
		OTHER_NONSEQUENTIAL
	}
	
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal,
	}

	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}
