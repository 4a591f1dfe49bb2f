/*
 * Runs one gameplay scene. On Start it reads the chosen level and expertise tier from PlayerPrefs,
 * activates that level's root object and info, and sets the objective text and countdown. It then
 * either plays the level's start animation or goes straight to placing the player and showing the
 * objective screen. Update counts the timer down only while WaitingFlag is false and shows the
 * failed screen when it reaches zero. The pause, objective, failed and complete screens stop play
 * by setting Time.timeScale to 0, and the handlers that close them or reload the scene set it back
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class GameplayController : MonoBehaviour {

	/// <summary>
	/// Levels and LevelsInfoArray are parallel by index; initLevel loops over LevelsInfoArray's
	/// length, so Levels needs at least that many entries.
	/// </summary>
	public GameObject[] Levels;
	public LevelInfo[] LevelsInfoArray;
	public LevelInfo SelectedLevel;
	public GameObject SelectedPlayer;
	public GameObject SelectedCar;
	public GameObject oponentPlayer;
	public GameObject[] players;
	public int CurrentLevel;
	public int CurrentPlayerIndex;
	public Text TimerText;
	//Screens
	public GameObject levelFailedScreen;
	public GameObject levelCompleteScreen;
	public GameObject levelPauseScreen;
	public GameObject levelObjectiveScreen;
	public Text levelObjectiveText;
	float currentTimeRemaning = 1f;
	/// <summary>
	/// True at Start so the countdown holds until initFurtherLevelObjects clears it.
	/// </summary>
	public bool WaitingFlag;
	public GameObject skipButton;
	private int ExpertyLevel;
	public GameObject Cam;
	/// <summary>
	/// Static, so the ad rotation carries on across scene reloads instead of restarting at the
	/// first network.
	/// </summary>
	public static int currentAddnum=0;

	public int CurrentVehicleIndex;
	public Material busmaterial;
	public Texture busdirtytexture;
	public Texture busCleanTexture;

	void Start () {
		// A missing key reads as 0, so the first tier is the default; the tier also picks the
		// vehicle, the player object and the camera setting.
		ExpertyLevel = PlayerPrefs.GetInt ("ExpertyLevel");
		CurrentVehicleIndex = ExpertyLevel;

		WaitingFlag = true;
		Time.timeScale = 1f;
		initLevel ();
		SetLevelTextObjective ();
		SetTimer ();
		// With a start animation, placing the player and releasing the timer wait for
		// initFurtherLevelObjects, which SkipCutScene calls.
		if (SelectedLevel.havestartAnimation) {
			initStartAnimation();
		}
		else{
			initFurtherLevelObjects();
		}
		SetCamAngle ();
		if (SelectedLevel.isSetMaterail) {
			SetMaterial();		
		}
	}

	public void SetMaterial()
	{
		// Tier 1 swaps the texture on the shared bus material, while the other tiers assign
		// MaterailArray[tier] to the renderer three children deep under the player.
		if (CurrentVehicleIndex == 0) {
			Debug.Log("car Material set");
			SelectedPlayer.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().sharedMaterial=SelectedLevel.MaterailArray[CurrentVehicleIndex];

		}else if(CurrentVehicleIndex ==1)
		{
			Debug.Log("bus Material set");
			busmaterial.mainTexture=busdirtytexture;
		}else
		{
			SelectedPlayer.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().sharedMaterial=SelectedLevel.MaterailArray[CurrentVehicleIndex];
		}

	}
	
	// in dont have start animation call this
	public void initFurtherLevelObjects()
	{
		SelectedLevel.waitForStartAnimation = 5.0f;
		skipButton.gameObject.SetActive(false);
		initPlayer ();
		EnableLevelObjectiveScreen ();
		WaitingFlag = false;
	}


	void Update () {
		if (!WaitingFlag) {
			currentTimeRemaning = currentTimeRemaning - Time.deltaTime;
		}
		// This check runs every frame even after Time.timeScale is 0. The activeSelf guard keeps
		// the failed screen and its ad from firing again on each later frame.
		if (currentTimeRemaning <= 0f) {
			if (!levelFailedScreen.gameObject.activeSelf) {
				Debug.Log("currentTime is"+currentTimeRemaning);
				ShowLevelFailedScreen();
			}
		} else {
			// Example: with 75.34 s left, minutes is 1 and seconds is "15.3", giving "1:15.3".
			// Seconds are not zero-padded, so 65.0 s shows "1:5.0".
			string minutes = ((int)currentTimeRemaning / 60).ToString ();
			string seconds = (currentTimeRemaning % 60).ToString("f1");
			TimerText.text = minutes + ":" + seconds;
		}

	}

	void initLevel()
	{
		CurrentLevel = PlayerPrefs.GetInt ("SelectedLevel");
		for (int i=0; i<LevelsInfoArray.Length; i++) {
			// Only the matching index sets SelectedLevel. If the stored index is outside the
			// array, every level stays inactive and SelectedLevel keeps its Inspector value.
			if(i == CurrentLevel)
			{
				Levels[i].gameObject.SetActive(true);
				SelectedLevel = LevelsInfoArray[CurrentLevel];
			}else
			{
				Levels[i].gameObject.SetActive(false);
			}
		}
	}
	public void initStartAnimation()
	{
		SelectedLevel.LevelStartAnimation.gameObject.SetActive (true);
	}

	public void initPlayer()
	{
		CurrentVehicleIndex = ExpertyLevel;
		Debug.Log ("Vehicle index is" + CurrentVehicleIndex);
		// The players array is indexed by tier, the same index as CurrentVehicleIndex.
		players [ExpertyLevel].gameObject.SetActive (true);
		SelectedPlayer = players [ExpertyLevel].gameObject;
		SelectedPlayer.transform.position = SelectedLevel.CarStartPostion.transform.position;
		SelectedPlayer.transform.rotation = SelectedLevel.CarStartPostion.transform.rotation;

	}

	public void SetTimer()
	{
		Debug.Log ("Timer is set");
		currentTimeRemaning = SelectedLevel.levelEndTime;
	}

	void SetLevelTextObjective()
	{
		levelObjectiveText.text = SelectedLevel.LevelObjectiveText;
	}

	public void EnableLevelObjects()
	{
		for (int i=0; i<SelectedLevel.levelEnableObjects.Length; i++) {
			SelectedLevel.levelEnableObjects[i].gameObject.SetActive(true);
		}
	}

	public void DisableLevelObjects()
	{
		for (int i=0; i<SelectedLevel.levelDisAbleObjects.Length; i++) {
			Debug.Log("Disable objects");
			SelectedLevel.levelDisAbleObjects[i].gameObject.SetActive(false);
		}
	}

	public void ShowLevelFailedScreen()
	{
		Debug.Log ("level failed form gpc");
		levelFailedScreen.gameObject.SetActive (true);
		ShowAds ();
		Time.timeScale = 0f;
	}

	public void ShowLevelCompelteScreen()
	{
		Debug.Log ("level complete form gpc");
		Debug.Log ("in level compelte Screen");
			levelCompleteScreen.gameObject.SetActive (true);
			int level = PlayerPrefs.GetInt ("SelectedLevel");
			// Each tier has its own unlock key. Example: beginner on level 3 with LevelLockBiggner
			// at 3 raises it to 4, capped at GameContants.Total_Levels. Replaying a lower level
			// leaves the stored value unchanged.
			if (ExpertyLevel == 0) {
				int biggnerUnlockedLevel = PlayerPrefs.GetInt ("LevelLockBiggner");
				if (level >= biggnerUnlockedLevel) {
					if (biggnerUnlockedLevel < GameContants.Total_Levels) {
						biggnerUnlockedLevel++;
						Debug.Log ("LevelUnlock for biggner");
						PlayerPrefs.SetInt ("LevelLockBiggner", biggnerUnlockedLevel);
					}
				}
			}
			if (ExpertyLevel == 1) {
				int expertUnlockedLevel = PlayerPrefs.GetInt ("LevelLockExpert");
				if (level >= expertUnlockedLevel) {
					if (expertUnlockedLevel < GameContants.Total_Levels) {
						expertUnlockedLevel++;
						Debug.Log ("LevelUnlock for exper");
						PlayerPrefs.SetInt ("LevelLockExpert", expertUnlockedLevel);
					}
				}
			}
			if (ExpertyLevel == 2) {
				int extremeUnlockedLevel = PlayerPrefs.GetInt ("LevelLockExtreme");
				if (level >= extremeUnlockedLevel) {
					if (extremeUnlockedLevel < GameContants.Total_Levels) {
						extremeUnlockedLevel++;
						Debug.Log ("LevelUnlock for Extreme");
						PlayerPrefs.SetInt ("LevelLockExtreme", extremeUnlockedLevel);
					}
				}
			}


		ShowAds ();
		Time.timeScale = 0f;

	}

	public void NextLevelClick()
	{
		int currentLevel = PlayerPrefs.GetInt ("SelectedLevel");
		// The level index stops at 4, so Next on level 4 reloads level 4.
		if (currentLevel >= 4) {
			currentLevel = 4;		
		} else {
			currentLevel++;
		}
		PlayerPrefs.SetInt("SelectedLevel",currentLevel);
		Application.LoadLevel ("Gameplay");
	}

	public void ShowPauseScreen()
	{
		levelPauseScreen.gameObject.SetActive (true);
		Time.timeScale = 0f;
	}

	public void ResumeClick()
	{
		levelPauseScreen.gameObject.SetActive (false);
		Time.timeScale = 1f;
	}

	public void LevelRestart()
	{
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void BackToMainMenu()
	{

		Debug.Log ("BacktoMainMnu");
		ShowAds ();
		Application.LoadLevel ("MainMenu");
	}

	public void EnableLevelObjectiveScreen()
	{
		levelObjectiveScreen.gameObject.SetActive (true);
		Time.timeScale = 0f;
	}

	public void DisableLevelObjectiveScreen()
	{
		levelObjectiveScreen.gameObject.SetActive (false);
		Time.timeScale = 1f;
	}

	public void StartAnimationTrigger()
	{
		SelectedLevel.LevelStartAnimation.gameObject.SetActive (false);

		EnableLevelObjectiveScreen ();
	}

	public void ShowAds()
	{
		// Networks rotate across calls in the order AdMob, Unity Ads, Chartboost, then back to
		// AdMob.
		if (currentAddnum == 0) {
			Debug.Log("Show AdmobInter");
			AdsInitializerMainScript.showAdmobInter();
			currentAddnum++;
				}
		else if(currentAddnum==1)
		{
			Debug.Log("Show UnityAd");
			AdsInitializerMainScript.showUnityAds();
			currentAddnum++;
		}else
		{
			Debug.Log("Show ChartBoost");
			AdsInitializerMainScript.showChartBoostInterstitial();
			currentAddnum=0;
				}
	}


	public void ResetPlayer()
	{
		// Lifts SelectedCar 5 units and keeps only its yaw, which sets a tipped vehicle upright
		// where it was.
		SelectedCar.transform.position = new Vector3 (SelectedCar.transform.position.x, SelectedCar.transform.position.y + 5, SelectedCar.transform.position.z);
		SelectedCar.transform.rotation = Quaternion.Euler (0f, SelectedCar.transform.rotation.eulerAngles.y, 0f);
	}

	public void LevelEnableObjectsAfterCutScene()
	{
		// Reactivates the levelDisAbleObjects list, undoing DisableLevelObjects once the cut scene
		// is skipped.
		for (int i=0; i<SelectedLevel.levelDisAbleObjects.Length; i++) {
			SelectedLevel.levelDisAbleObjects[i].gameObject.SetActive(true);
		}
	}

	public void SkipCutScene()
	{
		SelectedLevel.cutScene.gameObject.SetActive (false);
		SelectedLevel.waitForStartAnimation = 5.0f;
		initFurtherLevelObjects ();
	    LevelEnableObjectsAfterCutScene ();
		skipButton.gameObject.SetActive (false);
	}

	public void SetCamAngle()
	{
		// Only tiers other than 0 and 1 move the camera, to a fixed local offset.
		if (ExpertyLevel == 0) {

		} else if (ExpertyLevel == 1) {
				
		} else {
			Cam.transform.localPosition= new Vector3(0f,4.91f,-0.53f);
		}
	}
}
