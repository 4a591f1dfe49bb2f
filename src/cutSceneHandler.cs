/*
 * Handles the end of a gameplay cutscene. Start finds the GameplayController and turns on the
 * vehicle at its CurrentVehicleIndex. The public end callbacks share that controller: CutSceneEnd
 * either shows WaterFallObject and schedules MoveDown, or restores the controls and shows the
 * level complete screen. MoveDown hides the waterfall, can clean the vehicle's look behind a brief
 * smoke effect, and then starts the ram's second animation. SecondCamAnimEnd finishes the same way
 * as the plain branch of CutSceneEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class cutSceneHandler : MonoBehaviour {

	public GameObject cutscene1;
	private GameplayController gpc;
	public bool waterFallflag;
	public GameObject WaterFallObject; 

	public bool isGasFilling;
	public Image fillingImage;

	public bool SecondCamAnimFlag;
	public AnimationClip SecondCamAnimClip;

	public GameObject Cam;

	public GameObject ram;
	public GameObject CanvasControls;
	public GameObject[] vehicles;
	public bool ChangeTextures;
	public Material[] materialArray;
	/// <summary>
	/// Set only by the gas filling branch of CutSceneEnd; once true, Update grows fillingImage
	/// every frame.
	/// </summary>
	private bool fillingImageflag;

	public Material busmaterail;
	public Texture busCleanTexture;
	public GameObject WhiteSmoke;
	// Use this for initialization
	void Start () 
	{
		gpc = FindObjectOfType<GameplayController>();
		EnableVehicle();

	}

	void Update()
	{
		if(fillingImageflag)
		{
			Debug.Log("fillingImageFlag" + fillingImage);
			if(fillingImage.transform.localScale.x <= 1f)
			{
				// Adds 0.005 per frame, so growth depends on frame rate; starting from 0 it takes
				// about 200 frames to pass 1 and stop.
				fillingImage.transform.localScale = new Vector3(fillingImage.transform.localScale.x + 0.005f,1f,1f);

			}
		}
	}

	void EnableVehicle()
	{
		if(gpc == null)
		{
			gpc = FindObjectOfType<GameplayController>();
		}

		// CurrentVehicleIndex must be a valid index into vehicles, or this throws.
		vehicles[gpc.CurrentVehicleIndex].gameObject.SetActive(true);
	}

	public void CameraOneAnimationEnd()
	{
		cutscene1.gameObject.SetActive(false);
		gpc.initFurtherLevelObjects();
		gpc.LevelEnableObjectsAfterCutScene();
	}

	public void CutSceneEnd()
	{
		// waterFallflag is checked first, so if both flags are set, the gas filling branch never
		// runs.
		if(waterFallflag)
		{
			WaterFallObject.gameObject.SetActive(true);
			// Invoke looks the method up by its name string, so renaming MoveDown silently breaks
			// this call.
			Invoke("MoveDown",5f);
		}
		else if(isGasFilling)
		{

			Debug.Log("isGasFilling enable");
			WaterFallObject.gameObject.SetActive(true);
			Invoke("MoveDown",7f);
			fillingImageflag = true;
			
			
		}
		else
		{
			CanvasControls.gameObject.SetActive(true);
			cutscene1.gameObject.SetActive(false);
			gpc.ShowLevelCompelteScreen();
			
		}
	}

	public void FillGasCylinder()
	{
		
	}

	public void MoveDown()
	{
		WaterFallObject.gameObject.SetActive(false);
		if(ChangeTextures)
		{
			Debug.Log("going to show smoke");
			WhiteSmoke.gameObject.SetActive(true);
			Invoke("hideSmoke",2f);
			// Index 0 takes materialArray[0] and any index above 1 takes materialArray[2], both on
			// the renderer three children deep. Index 1 instead changes the texture of the shared
			// bus material asset, which every user of that material sees.
			if(gpc.CurrentVehicleIndex == 0)
			{
				vehicles[gpc.CurrentVehicleIndex].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().sharedMaterial = materialArray[0];
			}
			else if(gpc.CurrentVehicleIndex == 1)
			{
				Debug.Log ("Texture going to clean");
				busmaterail.mainTexture = busCleanTexture;
			}
			else
			{
				vehicles[gpc.CurrentVehicleIndex].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().sharedMaterial = materialArray[2];

			}

		}
		// The parameter name string must match the Animator's parameter exactly.
		ram.GetComponent<Animator>().SetBool("SecoondAnimRam",true);
	}

	void hideSmoke()
	{
		WhiteSmoke.gameObject.SetActive(false);
	}

	public void SecondCamAnimEnd()
	{
		CanvasControls.gameObject.SetActive(true);
		cutscene1.gameObject.SetActive(false);
		gpc.ShowLevelCompelteScreen();
	}
}
