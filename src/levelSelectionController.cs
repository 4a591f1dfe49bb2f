/*
 * Level select menu. Start reads the three unlock indices and the difficulty, ExpertyLevel, from
 * PlayerPrefs, each defaulting to 0, then calls initLevels. initLevels shows or hides child 1 of
 * each level entry by comparing the entry's index with the unlock index for the current
 * difficulty. LevelSelected saves SelectedLevel and loads the Gameplay scene only for an unlocked
 * index. BackToMAin returns to the main menu and rotates through three interstitial ad calls.
 */
using UnityEngine;

public class levelSelectionController : MonoBehaviour {




	public GameObject[] LevelsArray;
	public GameObject MainMenu;
	public GameObject loadingImage;
	/// <summary>
	/// Static, so the rotation carries over across scene loads and menu reopenings for as long as
	/// the app runs.
	/// </summary>
	public static int addNum = 0;
	/// <summary>
	/// Highest unlocked level index per difficulty. Levels with an index at or below it have child 1 hidden.
	/// </summary>
	public int levelUnlockIndexBiggner;
	public int levelUnlockIndexExpert;
	public int levelUnlockIndexExtreme;
	/// <summary>
	/// initLevels treats 0 and 1 as their own cases and any other value as extreme. LevelSelected
	/// needs exactly 2 for extreme, so a value such as 3 shows the extreme locks but lets no level
	/// load.
	/// </summary>
	public int ExpertyLevel;

	// Use this for initialization
	void Start () {

		levelUnlockIndexBiggner = PlayerPrefs.GetInt("LevelLockBiggner",0);	
		levelUnlockIndexExpert = PlayerPrefs.GetInt("LevelLockExpert",0);	
		levelUnlockIndexExtreme = PlayerPrefs.GetInt("LevelLockExtreme",0);	
		ExpertyLevel = PlayerPrefs.GetInt("ExpertyLevel",0);
		initLevels();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so that first pass uses the
	/// unlock indices set in the Inspector. Start then runs it again with the saved ones. Later
	/// re-enables reread only ExpertyLevel.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("OnEable");
		initLevels();
	}

	void OnDisable()
	{
		Debug.Log("OnDisable");
	}
	public void initLevels()
	{
		ExpertyLevel = PlayerPrefs.GetInt("ExpertyLevel",0);
		Debug.Log("Experty level" + ExpertyLevel);
		if(ExpertyLevel == 0)
		{
			for(int i = 0 ; i< LevelsArray.Length ; i++)
			{
				
				// With an unlock index of 2, entries 0 to 2 have child 1 hidden and entries 3
				// onward have it shown. The default of 0 leaves only the first entry open.
				if(i <= levelUnlockIndexBiggner)
				{
					Debug.Log("Biggner level index to unlock" + levelUnlockIndexBiggner);
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(false);
				}
				else
				{
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(true);
				}
			}

		}
		else if(ExpertyLevel == 1)
		{
			for(int i = 0 ; i< LevelsArray.Length ; i++)
			{
				if(i <= levelUnlockIndexExpert)
				{
					Debug.Log("Expert level index to unlock" + levelUnlockIndexExpert);
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(false);
				}
				else
				{
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			for(int i = 0 ; i< LevelsArray.Length ; i++)
			{
				
				if(i <= levelUnlockIndexExtreme)
				{
					Debug.Log("Extreme level index to unlock" + levelUnlockIndexExtreme);
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(false);
				}
				else
				{
					LevelsArray[i].transform.GetChild(1).gameObject.SetActive(true);
				}
			}
		}
	}

	public void LevelSelected(int index)
	{
		// These are separate ifs, but ExpertyLevel holds one value, so at most one of them runs; a
		// locked index does nothing.
		if(ExpertyLevel == 0 && index <= levelUnlockIndexBiggner)
		{
			PlayerPrefs.SetInt("SelectedLevel",index);
			loadingImage.gameObject.SetActive(true);
			gameObject.SetActive(false);
			
			Application.LoadLevel("Gameplay");
		}
		if(ExpertyLevel == 1 && index <= levelUnlockIndexExpert)
		{
			PlayerPrefs.SetInt("SelectedLevel",index);
			gameObject.SetActive(false);
			loadingImage.gameObject.SetActive(true);
			Application.LoadLevel("Gameplay");
		}
		if(ExpertyLevel == 2 && index <= levelUnlockIndexExtreme)
		{
			PlayerPrefs.SetInt("SelectedLevel",index);
			gameObject.SetActive(false);
			loadingImage.gameObject.SetActive(true);
			Application.LoadLevel("Gameplay");
		}
	}

	public void BackToMAin()
	{
		gameObject.SetActive(false);
		MainMenu.gameObject.SetActive(true);

		// The order is showAdmobInter, then showUnityAds, then showChartBoostInterstitial, after
		// which addNum goes back to 0 and the cycle repeats.
		if(addNum == 0)
		{
			Debug.Log("Show AdmobInter");
			AdsInitializerMainScript.showAdmobInter();
			addNum++;
		}
		else if(addNum == 1)
		{
			Debug.Log("Show UnityAd");
			AdsInitializerMainScript.showUnityAds();
			addNum++;
		}
		else
		{
			
			
			Debug.Log("Show ChartBoost");
			AdsInitializerMainScript.showChartBoostInterstitial();
			addNum = 0;
		}
	}

	public void GoToLevelPlay()
	{
		// Loads Gameplay without writing SelectedLevel.
		Application.LoadLevel("Gameplay");
	}
}
