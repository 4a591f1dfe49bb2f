using UnityEngine;

// This class contains the variables used in all other classes.
public class AllStaticVariables : MonoBehaviour
{

	/// <summary>
	/// Static fields keep their values across scene loads and start from these defaults.
	/// </summary>
	public static int currentAdNum = 0; // integer to decideto show which ad
	public static bool collisionOnceDone = false; //boolean to decide collision done once or twice
	public static bool comingBackToMainMenu = false; // boolean to decide coming back to me main menu
	public static int gameoveraddcall = 0;// integer to decide gameover in game play screen
	public static int currentLevelNumber = 1; // integer to decide which level user is playing

	void Start ()
	{

	}

	void Update ()
	{
	}
}
