/*
 * Runs a timed tutorial chain that pauses the game at each step. Awake arms all four flags and
 * schedules the race step 5.5 seconds ahead. Each show step activates its button and animator and
 * its dialogue, then sets Time.timeScale to 0. Each matching hide step resumes time, turns off its
 * animator and dialogue, and schedules the next show step 5 seconds later, in the order race,
 * brake, cam, pause. FinishPauseButtonAnimation ends the chain by revealing reRestButton.
 */
using UnityEngine;

public class levelDialougeHandler : MonoBehaviour {

	public GameObject RaceDialouge;
	public GameObject BrakeDialouge;
	public GameObject pauseDialouge;
	public GameObject CamDialouge;

	public GameObject RaceButton;
	public GameObject BrakeButton;
	public GameObject pauseButton;
	public GameObject CamButton;

	/// <summary>
	/// Each flag starts true in Awake and is cleared by its hide step, so a second tap does
	/// nothing.
	/// </summary>
	public bool raceflag;
	public bool brakeflag;
	public bool camflag;
	public bool pauseflag;



	public GameObject reRestButton;
	// Use this for initialization
	void Start () {
			
	}

	void Awake()
	{
		Debug.Log("levelDialouge handler enable");
		Invoke("ShowRaceDialuge",5.5f);
		raceflag = true;
		brakeflag = true;
		camflag = true;
		pauseflag = true;

	}

	void Update () {
	
	}

	public void ShowRaceDialuge()
	{
		Debug.Log("show race dialuge");
		RaceButton.gameObject.SetActive(true);
		RaceButton.GetComponent<Animator>().enabled = true;
		RaceDialouge.gameObject.SetActive(true);
		// Time stays frozen until HideRaceDialuge runs; Invoke delays run on scaled time, so no
		// later step can fire meanwhile.
		Time.timeScale = 0f;
	}

	public void HideRaceDialuge()
	{
		if(raceflag)
		{
			Time.timeScale =1f;

			RaceButton.GetComponent<Animator>().enabled = false;
			RaceDialouge.gameObject.SetActive(false);
			// The string must match the ShowBrake method name exactly for Invoke to find it.
			Invoke("ShowBrake",5f);
			raceflag = false;
		}
	}

	public void ShowBrake()
	{
		Debug.Log("show brake dialuge");
		BrakeButton.gameObject.SetActive(true);
		BrakeButton.GetComponent<Animator>().enabled = true;
		Time.timeScale = 0f;
		BrakeDialouge.gameObject.SetActive(true);
	}

	public void HideBrakeDialuge()
	{
		if(brakeflag)
		{
			Time.timeScale =1f;
			BrakeButton.GetComponent<Animator>().enabled = false;
			BrakeDialouge.gameObject.SetActive(false);
			// The name is lower-case here, matching showCam as declared.
			Invoke("showCam",5f);
			brakeflag = false;
		}
	}

	public void showCam()
	{
		Debug.Log("show cam dialuge");
		CamButton.gameObject.SetActive(true);
		Time.timeScale = 0f;
		CamButton.GetComponent<Animator>().enabled = true;
		CamDialouge.gameObject.SetActive(true);
	}

	public void hideCam()
	{
		if(camflag)
		{
			Time.timeScale =1f;
			CamButton.GetComponent<Animator>().enabled = false;
			CamDialouge.gameObject.SetActive(false);
			Invoke("ShowPauseButton",5f);
			camflag = false;
		}
	}

	public void ShowPauseButton()
	{
		Debug.Log("show pause dialuge");
		pauseButton.gameObject.SetActive(true);	
		Time.timeScale = 0f;
		pauseButton.GetComponent<Animator>().enabled = true;
		pauseDialouge.gameObject.SetActive(true);
	}

	public void ShowRaceButon()
	{
	}

	/// <summary>
	/// Time.timeScale is not changed here; the call only stops the pause button animation and shows
	/// reRestButton, once.
	/// </summary>
	public void FinishPauseButtonAnimation()
	{
		if(pauseflag)
		{
			Debug.Log("show reset dialuge");
			pauseButton.GetComponent<Animator>().enabled = false;
			pauseflag = false;
			reRestButton.gameObject.SetActive(true);
		}
	
	}
}
