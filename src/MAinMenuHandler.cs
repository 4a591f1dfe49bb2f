/*
 * Button handlers that move through the menu screens in order: main menu, then expertise choice,
 * then level selection, with a back path to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class MAinMenuHandler : MonoBehaviour {

	public GameObject levelSelection;
	public GameObject MainMenu;
	public GameObject[] LevelsArray;
	public GameObject ExpertyLevelScreen;
	public levelSelectionController lSC;
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlayClick(){
		MainMenu.gameObject.SetActive (false);
		ExpertyLevelScreen.gameObject.SetActive (true);
	}

	public void RateUSClick(){
		Debug.Log ("Rate us click");
		// The market scheme opens the store page for the app whose bundle identifier is running.
		Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	}
	public void MoreAppsClick(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Publisher");
	}
	public void ExitGame(){
		Application.Quit ();
	}
	public void SetExpertyLevel(int index){
		// PlayerPrefs keeps the chosen index across scenes and sessions, and it is written before
		// level selection opens.
		PlayerPrefs.SetInt ("ExpertyLevel", index);
		ExpertyLevelScreen.gameObject.SetActive (false);
		Debug.Log ("ExpertyLevelSet is" + index);
		levelSelection.gameObject.SetActive (true);
	}

	public void BackToMainMenu(){
		ExpertyLevelScreen.gameObject.SetActive (false);
		AdsInitializerMainScript.showChartBoostInterstitial ();
		MainMenu.gameObject.SetActive (true);
	}
}
