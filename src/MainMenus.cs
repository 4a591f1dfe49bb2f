/*
 * Drives three menu panels: main menu, level selection and vehicle selection. Each navigation call
 * activates one panel and hides the one it came from. On the first visit in a run, Start copies
 * unlocked level and vehicle flags from PlayerPrefs into GameContants. Those shared values then
 * decide which level lock icons show and whether the vehicle lock overlay appears. Escape and
 * ExistGame step back one panel, or quit from the main menu. SelectVehicle puts the gameplay scene
 * index in GameContants.currentScene and opens the loading scene, which loads that index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenus : MonoBehaviour {



	public GameObject mainMenu;
	public GameObject levelSelectionMenu;
	public GameObject vehicleSelectionMenu;
	public GameObject levels;
	public GameObject vehicleLock;
    public Sprite[] vehiclesSprites;
    public string[] vehiclesNames;

	public Image vehicleImage;
	public Text vehicleName;

	void Start () {
		mainMenu.SetActive (true);
		if (!GameContants.isPrefInitialized) 
		{
			GameContants.isPrefInitialized = true;
			// The static flag limits the PlayerPrefs read to once per run; later returns to this
			// menu reuse the values already held in GameContants.
			GameContants.UnlockedLevel = PlayerPrefs.GetInt (""+GameContants.PlayPrefNames.UNLOCK_LEVEL, 0);
			for (int i = 1; i < GameContants.Total_Vehicles; i++)  {
				// Vehicle 0 is not read here. Each key is the enum name followed by the vehicle
				// index, and any stored nonzero value counts as unlocked.
				GameContants.UnlockedVehiclesStatus[i] = PlayerPrefs.GetInt("" + GameContants.PlayPrefNames.UNLOCK_VEHICLE + i, 0) == 0 ? false : true;
            }

			Debug.Log ("CL:" + GameContants.UnlockedLevel);
		}
		// Child 0 is skipped. For every later level child, its second child is the lock icon,
		// shown when the index is above UnlockedLevel. For example, with UnlockedLevel 2, children
		// 1 and 2 show no lock and child 3 onward are locked.
		for (int i = 1; i < GameContants.Total_Levels; i++)
		{
			if(i <= GameContants.UnlockedLevel)
			{
				levels.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
			}
			else
			{
				levels.transform.GetChild (i).GetChild (1).gameObject.SetActive (true);
			}
		}
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			BackKeyPressed();
		}
	}

	//--------------------------- MAIN MENU ------------------------

	public void PlayGame()
	{
		levelSelectionMenu.SetActive (true);
		mainMenu.SetActive (false);
	}

	//--------------------------- LEVEL SELECTION MENU --------------
	public void SelectLevel(int levelNumber)
	{
		// A locked level is ignored, so the panel stays on level selection.
		if(levelNumber <= GameContants.UnlockedLevel)
		{
			GameContants.currentLevel = levelNumber;
			PlayerPrefs.SetInt("SelectedLevel", levelNumber);
			if(!GameContants.UnlockedVehiclesStatus[GameContants.currentVehicle])
			{
				vehicleLock.SetActive(true);
			}
			else
			{
				vehicleLock.SetActive(false);
			}
			vehicleSelectionMenu.SetActive(true);
			levelSelectionMenu.SetActive(false);
		}
	}

    //-------------------------- VEHICLE SELECTION ------------------

	public void SelectVehicle(){
        GameContants.currentScene = (int)GameContants.SceneNames.GamePlay;
        SceneManager.LoadScene((int)GameContants.SceneNames.Loading);

    }



	public void MoreGames()
	{
		Application.OpenURL("");
	}

	public void RateUs()
	{
		Application.OpenURL ("");
	}

	public void ExistGame()
	{
		BackKeyPressed ();
	}

	/// <summary>
	/// Panels are checked in this order, so if more than one is active the first match decides.
	/// </summary>
	public void BackKeyPressed()
	{
		if(mainMenu.activeSelf)
		{
			Application.Quit();
		}
		else if(levelSelectionMenu.activeSelf)
		{
			mainMenu.SetActive(true);
			levelSelectionMenu.SetActive(false);
		}
		else if(vehicleSelectionMenu.activeSelf)
		{
			levelSelectionMenu.SetActive(true);
			vehicleSelectionMenu.SetActive(false);
		}
	}

    public void NextVehicle()
    {
        GameContants.currentVehicle++;
        // Wraps past the end of vehiclesSprites back to 0; vehiclesNames and
        // UnlockedVehiclesStatus are indexed the same way, so they need at least as many entries.
        if (GameContants.currentVehicle >= vehiclesSprites.Length)
        {
            GameContants.currentVehicle = 0;
        }

        vehicleImage.sprite = vehiclesSprites[GameContants.currentVehicle];
        vehicleName.text = vehiclesNames[GameContants.currentVehicle];

        if (!GameContants.UnlockedVehiclesStatus[GameContants.currentVehicle])
        {
            vehicleLock.SetActive(true);
        }
        else
        {
            vehicleLock.SetActive(false);
        }

    }

    public void PreviousVehicle()
    {
        GameContants.currentVehicle--;
        // Going below 0 wraps to the last sprite index.
        if (GameContants.currentVehicle < 0)
        {
            GameContants.currentVehicle = vehiclesSprites.Length - 1;
        }
        vehicleImage.sprite = vehiclesSprites[GameContants.currentVehicle];
        vehicleName.text = vehiclesNames[GameContants.currentVehicle];
        if (!GameContants.UnlockedVehiclesStatus[GameContants.currentVehicle])
        {
            vehicleLock.SetActive(true);
        }
        else
        {
            vehicleLock.SetActive(false);
        }
    }


}
