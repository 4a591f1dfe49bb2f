/*
 * Holds shared constants, enums and mutable game state such as the current level, vehicle, scene
 * and unlocks, all kept in public statics.
 */
using UnityEngine;

public static class GameContants
{
    public const string MoreGames = "";
    public const string RateUS = "";
	public const int Total_Levels = 5; 
	public const int Total_Vehicles = 3;
	public const string rateUsText = "Do you want to rate us?";
	public static bool isPrefInitialized = false;
	public static int currentLevel = 0;
	public static int currentVehicle = 0;
	
	public static int currentScene = 0;
	/// <summary>
	/// GameStates has no explicit values, so this starts at 1.
	/// </summary>
	public static int currentGameState = (int)GameStates.GamePlay;

	//Unlocked Stuff
	public static int UnlockedLevel = 0;
	/// <summary>
	/// One flag per vehicle, matching Total_Vehicles; only the first starts unlocked.
	/// </summary>
	public static bool[] UnlockedVehiclesStatus = {true, false, false};
	   
	//Enums
	public enum SceneNames
	{
		MainMenu = 0,
		GamePlay = 1,
		Loading = 2
	};
	
	public enum GameStates
	{
		Pause,
		GamePlay
	}
		
	public enum PlayPrefNames
    {
		UNLOCK_LEVEL = 0,
		UNLOCK_VEHICLE = 1000
	};

	/// <summary>
	/// Five entries, one per level, as in Total_Levels.
	/// </summary>
	public static string[] objectivesText = {"Obj 01", "Obj 02", "Obj 03", "Obj 04", "Obj 05"};


}
