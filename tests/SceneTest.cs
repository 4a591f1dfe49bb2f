/*
 * Base class for every test. The constructor clears Engine, captures console output and resets
 * static fields that would otherwise carry over from one test to the next. The helpers build
 * objects, set prefs, step frames and read the log. Parallel runs are disabled because all tests
 * share Engine, PlayerPrefs, Console and these statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty stand-in host and builds the objects its scene would hold.</summary>
public abstract class SceneTest {
	/// <summary>
	/// Receives everything written to Console during the test; Shown and Count read from it.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	protected SceneTest() {
		Engine.Reset();
		Console.SetOut(output);
		GameplayController.currentAddnum = 0;
		levelSelectionController.addNum = 0;
		GameContants.isPrefInitialized = false;
		GameContants.currentVehicle = 0;
		AdsInitializerMainScript.bannerView = null;
		AdsInitializerMainScript.interstitial = null;
	}

	protected string Output { get { return output.ToString(); } }

	protected string[] Shown() {
		// Keeps only the ad show lines, in order, so tests can check the rotation sequence.
		return Output.Split('\n').Where(l => l.StartsWith("Show ")).Select(l => l.Trim()).ToArray();
	}

	protected int Count(string line) {
		// Compares whole lines after trimming their ends, so a line that merely contains the text
		// does not count.
		return Output.Split('\n').Count(l => l.TrimEnd() == line);
	}

	protected static GameObject Make(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	protected static void Prefs(int skill, int level) {
		PlayerPrefs.SetInt("ExpertyLevel", skill);
		PlayerPrefs.SetInt("SelectedLevel", level);
	}

	/// <summary>
	/// Each frame passes 0.1 s unless told otherwise, and the timing tests count in these steps.
	/// </summary>
	protected static void Frames(int count, float seconds = 0.1f) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(seconds);
		}
	}

	/// <summary>The Gameplay scene: five levels, three players, the screens, timer, skip button and camera.</summary>
	protected static GameplayController Gameplay() {
		Make("Ads").AddComponent<AdsInitializerMainScript>();
		GameplayController gpc = Make("Gameplay").AddComponent<GameplayController>();
		gpc.Levels = new GameObject[5];
		gpc.LevelsInfoArray = new LevelInfo[5];
		for (int i = 0; i < 5; i++) {
			gpc.Levels[i] = Make("Level " + i);
			// Each level gets a 30 s limit, a start at x = 10·i, z = 5 turned 90 degrees in yaw,
			// one inactive object to enable and one active object to disable.
			LevelInfo info = gpc.LevelsInfoArray[i] = new LevelInfo();
			info.LevelObjectiveText = "Objective " + i;
			info.levelEndTime = 30f;
			info.CarStartPostion = Make("Start", gpc.Levels[i].transform);
			info.CarStartPostion.transform.position = new Vector3(10f * i, 0f, 5f);
			info.CarStartPostion.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			info.levelEnableObjects = new[] { Make("Enable", gpc.Levels[i].transform, false) };
			info.levelDisAbleObjects = new[] { Make("Disable", gpc.Levels[i].transform) };
		}
		gpc.players = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Players start inactive, tagged Player and with a collider so that triggers recognise
			// them.
			gpc.players[i] = Make("Player " + i, null, false);
			gpc.players[i].tag = "Player";
			gpc.players[i].AddComponent<BoxCollider>();
		}
		gpc.levelFailedScreen = Make("Failed", null, false);
		gpc.levelCompleteScreen = Make("Complete", null, false);
		gpc.levelPauseScreen = Make("Pause", null, false);
		gpc.levelObjectiveScreen = Make("Objective", null, false);
		gpc.levelObjectiveText = Make("ObjectiveText").AddComponent<Text>();
		gpc.TimerText = Make("Timer").AddComponent<Text>();
		gpc.skipButton = Make("Skip");
		gpc.Cam = Make("Camera");
		return gpc;
	}

	/// <summary>
	/// Makes a fresh object whose name and tag are both the given tag, with a collider to send to
	/// triggers.
	/// </summary>
	protected static Collider Contact(string tag) {
		GameObject go = Make(tag);
		go.tag = tag;
		return go.AddComponent<BoxCollider>();
	}
}
