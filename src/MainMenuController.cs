using UnityEngine;

public class MainMenuController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GotoLevelSelection()
	{
		// Scene must be in Build Settings.
		Application.LoadLevel ("LevelSelectionMode");
	}

	public void ExitButton()
	{
		// Ignored inside the Unity Editor.
		Application.Quit ();
	}
}
