// The start: does the Unity player's part and no more. It registers the build settings, builds each
// scene's objects with their Inspector fields, runs frames and taps buttons as a person would, and
// plays one Beginner session through level 1.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scripts without a Unity player. Main registers three scenes with Engine in
/// build order, each with a build method that creates its objects and fills the scripts' Inspector
/// fields, and then queues the main menu. A scene load only takes effect on the next Engine frame,
/// so Main runs frames after each step before it reads the static fields those build methods set.
/// The session opens the Beginner levels, picks level 1 and lets three seconds of frames pass. It
/// then sends the player's collider into each checkpoint of level 1, goes back to the menu and
/// quits, printing each result.
/// </summary>
static class Program {
	/// <summary>
	/// Seconds given to each Engine.Frame, so the timer loop in Main runs 20 frames for each
	/// printed second.
	/// </summary>
	const float FrameSeconds = 0.05f;
	static MAinMenuHandler menu;
	static levelSelectionController levelSelection;
	static GameplayController gameplay;
	static checkPointHandler[] route;

	/// <summary>
	/// Each GameObject joins Engine's object list when it is built, so everything a build method
	/// makes is destroyed when the next scene loads; scripts on an inactive object get no Awake
	/// until it is activated.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Engine runs this whenever the MainMenu scene loads, so menu and levelSelection point at
	/// fresh objects after each load.
	/// </summary>
	static void BuildMainMenu() {
		Make("Ads").AddComponent<AdsInitializerMainScript>();
		menu = Make("MenuHandler").AddComponent<MAinMenuHandler>();
		menu.MainMenu = Make("MainMenu");
		menu.ExpertyLevelScreen = Make("SkillScreen", null, false);
		menu.levelSelection = Make("LevelSelection", null, false);
		levelSelection = menu.levelSelection.AddComponent<levelSelectionController>();
		levelSelection.MainMenu = menu.MainMenu;
		levelSelection.loadingImage = Make("LoadingImage", null, false);
		levelSelection.LevelsArray = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject button = Make("Level " + (i + 1), menu.levelSelection.transform);
			// Label is the first child and Lock the second, which is why OpenBeginnerLevels reads
			// GetChild(1) for the lock state.
			Make("Label", button.transform);
			Make("Lock", button.transform);
			levelSelection.LevelsArray[i] = button;
		}
		menu.LevelsArray = levelSelection.LevelsArray;
		menu.lSC = levelSelection;
	}

	static void BuildGameplay() {
		gameplay = Make("GameplayController").AddComponent<GameplayController>();
		gameplay.Levels = new GameObject[5];
		gameplay.LevelsInfoArray = new LevelInfo[5];
		for (int i = 0; i < 5; i++) {
			GameObject level = Make("Level " + (i + 1));
			LevelInfo info = new LevelInfo();
			info.LevelObjectiveText = GameContants.objectivesText[i] + ": drive through the checkpoints";
			// Time limits grow by 30 per level, from 60 for level 1 up to 180 for level 5.
			info.levelEndTime = 60f + 30f * i;
			info.CarStartPostion = Make("CarStartPostion", level.transform);
			info.CarStartPostion.transform.position = new Vector3(10f * i, 0f, 0f);
			info.levelEnableObjects = new GameObject[0];
			info.levelDisAbleObjects = new GameObject[0];
			checkPointHandler[] checkpoints = new checkPointHandler[3];
			for (int c = 0; c < checkpoints.Length; c++) {
				// Only the first checkpoint starts active and each one links to the next, giving a
				// chain of three whose last is marked final.
				checkpoints[c] = Make("CheckPoint " + (c + 1), level.transform, c == 0).AddComponent<checkPointHandler>();
				if (c > 0) {
					checkpoints[c - 1].nextCheckPoint = checkpoints[c].gameObject;
				}
			}
			checkpoints[checkpoints.Length - 1].isFinalCheckPoint = true;
			if (i == 0) {
				route = checkpoints;
			}
			gameplay.Levels[i] = level;
			gameplay.LevelsInfoArray[i] = info;
		}
		gameplay.players = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			gameplay.players[i] = Make("Player " + i, null, false);
			gameplay.players[i].tag = "Player";
			gameplay.players[i].AddComponent<BoxCollider>();
		}
		gameplay.levelFailedScreen = Make("LevelFailed", null, false);
		gameplay.levelCompleteScreen = Make("LevelComplete", null, false);
		gameplay.levelPauseScreen = Make("Pause", null, false);
		gameplay.levelObjectiveScreen = Make("Objective", null, false);
		gameplay.levelObjectiveText = Make("ObjectiveText", gameplay.levelObjectiveScreen.transform).AddComponent<Text>();
		gameplay.TimerText = Make("Timer").AddComponent<Text>();
		gameplay.skipButton = Make("Skip");
		gameplay.Cam = Make("Camera");
	}

	static void BuildLoading() {
		Make("Loading").AddComponent<Loading>().mStart = Make("Spinner").transform;
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(FrameSeconds);
		}
	}

	static void OpenBeginnerLevels() {
		Console.WriteLine("> Play, Beginner");
		menu.PlayClick();
		menu.SetExpertyLevel(0);
		// This frame lets behaviours on objects the clicks activated run Start and one Update
		// before the lock states are printed.
		Frames(1);
		foreach (GameObject button in levelSelection.LevelsArray) {
			Console.WriteLine("  " + button.name + (button.transform.GetChild(1).gameObject.activeSelf ? ": locked" : ": open"));
		}
	}

	static int Main() {
		Application.bundleIdentifier = "com.example.drivinggame";
		Engine.AddScene("MainMenu", BuildMainMenu);
		Engine.AddScene("Gameplay", BuildGameplay);
		Engine.AddScene("Loading", BuildLoading);

		Application.LoadLevel("MainMenu");
		// LoadLevel only queues the scene; this frame builds it, and menu stays null until then.
		Frames(1);
		OpenBeginnerLevels();
		Console.WriteLine("> Level 1");
		levelSelection.LevelSelected(0);
		Frames(1);
		Console.WriteLine("Objective: " + gameplay.levelObjectiveText.text);
		Console.WriteLine("> Close the objective screen");
		gameplay.DisableLevelObjectiveScreen();
		// Each pass runs 20 frames of 0.05 seconds, one unscaled second, and then prints the
		// timer.
		for (int second = 0; second < 3; second++) {
			Frames((int)(1f / FrameSeconds));
			Console.WriteLine("Timer " + gameplay.TimerText.text);
		}
		Collider playerCollider = gameplay.SelectedPlayer.GetComponent<Collider>();
		foreach (checkPointHandler checkpoint in route) {
			// SendMessage skips inactive objects, so a checkpoint reacts only if it is active when
			// the collider arrives; one still active afterwards is printed as missed.
			checkpoint.gameObject.SendMessage("OnTriggerEnter", playerCollider);
			Console.WriteLine(checkpoint.name + (checkpoint.gameObject.activeSelf ? " missed" : " passed"));
			Frames(1);
		}
		Console.WriteLine("Complete screen " + (gameplay.levelCompleteScreen.activeSelf ? "shown" : "not shown"));
		Console.WriteLine("> Back to menu");
		gameplay.BackToMainMenu();
		Frames(1);
		OpenBeginnerLevels();
		Console.WriteLine("> Exit");
		menu.ExitGame();
		// Exit code 0 only if something called Application.Quit, otherwise 1.
		return Engine.quitRequested ? 0 : 1;
	}
}
