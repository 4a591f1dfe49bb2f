/*
 * Drives the gameplay controller through the scene that Gameplay() builds. Each test advances time
 * with Frames and reads the results from game objects, PlayerPrefs, Time.timeScale and the
 * captured console log. The tests cover level start, the countdown, pause, completion and failure,
 * unlock keys, ad rotation, scene reloads, checkpoints, destinations, hazards and cut scenes.
 * Route and CutScene add their objects before the first frame, so the controller's start-up sees
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest {

	[Fact]
	public void LevelStartShowsTheSavedLevelWithItsPlayerAndObjective() {
		// Skill 2 selects players[2]. Level 1 selects the second level, whose start Gameplay()
		// places at x = 10 with a yaw of 90.
		Prefs(2, 1);
		GameplayController gpc = Gameplay();
		// This is set before the first frame so that start-up reads it: 75 seconds shows as
		// "1:15.0".
		gpc.LevelsInfoArray[1].levelEndTime = 75f;
		Frames(1);
		Assert.Equal(new[] { false, true, false, false, false }, gpc.Levels.Select(l => l.activeSelf));
		Assert.Equal("Objective 1", gpc.levelObjectiveText.text);
		Assert.Equal("1:15.0", gpc.TimerText.text);
		Assert.Same(gpc.players[2], gpc.SelectedPlayer);
		Assert.True(gpc.players[2].activeSelf);
		Assert.Equal(10f, gpc.SelectedPlayer.transform.position.x);
		Assert.Equal(90f, gpc.SelectedPlayer.transform.eulerAngles.y);
		Assert.True(gpc.levelObjectiveScreen.activeSelf);
		// Time stays frozen while the objective screen is up, so every countdown test dismisses
		// that screen before counting.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(4.91f, gpc.Cam.transform.localPosition.y);
		Assert.False(gpc.skipButton.activeSelf);
		gpc.DisableLevelObjectiveScreen();
		Assert.False(gpc.levelObjectiveScreen.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StartAnimationOpensTheObjectiveAtItsTriggerAndDirtiesTheBus() {
		Prefs(1, 0);
		GameplayController gpc = Gameplay();
		LevelInfo info = gpc.LevelsInfoArray[0];
		// With a start animation on, start-up shows the animation instead of the objective screen,
		// and isSetMaterail makes it put the dirty texture on the bus material.
		info.havestartAnimation = true;
		info.LevelStartAnimation = Make("StartAnimation", null, false);
		info.isSetMaterail = true;
		gpc.busmaterial = new Material();
		gpc.busdirtytexture = new Texture();
		Frames(1);
		Assert.True(info.LevelStartAnimation.activeSelf);
		Assert.False(gpc.levelObjectiveScreen.activeSelf);
		Assert.Same(gpc.busdirtytexture, gpc.busmaterial.mainTexture);

		// The animation's event reaches the controller as a message, which hides the animation and
		// opens the objective screen.
		gpc.gameObject.SendMessage("StartAnimationTrigger");
		Assert.False(info.LevelStartAnimation.activeSelf);
		Assert.True(gpc.levelObjectiveScreen.activeSelf);
	}

	[Fact]
	public void CountdownFailsTheLevelOnceAtZero() {
		GameplayController gpc = Gameplay();
		// Trace: 5 frames of 0.1 s leave 2 − 0.5 = 1.5, shown as "0:1.5". The next 20 frames cross
		// zero, and the failure must be logged and the interstitial shown exactly once, not once
		// per frame below zero.
		gpc.LevelsInfoArray[0].levelEndTime = 2f;
		Frames(1);
		gpc.DisableLevelObjectiveScreen();
		Frames(5);
		Assert.Equal("0:1.5", gpc.TimerText.text);
		Frames(20);
		Assert.True(gpc.levelFailedScreen.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Count("level failed form gpc"));
		Assert.Equal(1, Count("Show AdmobInter"));
	}

	[Fact]
	public void CountdownStandsStillWhilePaused() {
		GameplayController gpc = Gameplay();
		// Frames(1) runs while time is frozen, so counting starts only after dismissal: 10 frames
		// take 30 down to 29.0.
		Frames(1);
		gpc.DisableLevelObjectiveScreen();
		Frames(10);
		gpc.ShowPauseScreen();
		Assert.True(gpc.levelPauseScreen.activeSelf);
		// 30 paused frames leave the text at 29.0. After resuming, 10 frames take it to 28.0.
		Frames(30);
		Assert.Equal("0:29.0", gpc.TimerText.text);
		gpc.ResumeClick();
		Frames(10);
		Assert.False(gpc.levelPauseScreen.activeSelf);
		Assert.Equal("0:28.0", gpc.TimerText.text);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevel() {
		GameplayController gpc = Gameplay();
		Frames(1);
		// With no prefs set, skill 0 and level 0 make the Biggner key go from 0 to 1.
		gpc.ShowLevelCompelteScreen();
		Assert.True(gpc.levelCompleteScreen.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelLockBiggner"));
		Assert.Equal(1, Count("Show AdmobInter"));
		Assert.Equal(0f, Time.timeScale);
	}

	/// <summary>
	/// Rows: completing a level below the stored value leaves it alone (stored 2, level 1 stays 2).
	/// Stored 3 with level 3 rises to 4. Stored 5 stays 5 as the ceiling.
	/// </summary>
	[Theory]
	[InlineData(0, "LevelLockBiggner", 2, 1, 2)]
	[InlineData(1, "LevelLockExpert", 5, 5, 5)]
	[InlineData(2, "LevelLockExtreme", 3, 3, 4)]
	public void UnlockRisesOnlyForTheHighestUnlockedLevelUpToFive(int skill, string key, int stored, int level, int expected) {
		Prefs(skill, 0);
		GameplayController gpc = Gameplay();
		Frames(1);
		// These are written after start-up, so only the completion step reads them.
		PlayerPrefs.SetInt(key, stored);
		PlayerPrefs.SetInt("SelectedLevel", level);
		gpc.ShowLevelCompelteScreen();
		Assert.Equal(expected, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void GameplayAdsRotateThroughTheThreeNetworks() {
		GameplayController gpc = Gameplay();
		Frames(1);
		// The ad index is static and the base constructor resets it, so the cycle starts at the
		// first network. The fourth call wraps back to that network, which is why its interstitial
		// line appears twice.
		for (int i = 0; i < 4; i++) {
			gpc.ShowAds();
		}
		Assert.Equal(new[] { "Show AdmobInter", "Show UnityAd", "Show ChartBoost", "Show AdmobInter" }, Shown());
		Assert.Equal(2, Count("AdMob interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown"));
	}

	[Fact]
	public void NextLevelStopsAtFourAndRestartAndMenuReload() {
		// Scenes get indices in registration order, so MainMenu is 0 and Gameplay is 1; the
		// loadedLevel asserts rely on this.
		Engine.AddScene("MainMenu", () => { });
		Engine.AddScene("Gameplay", () => Gameplay());
		PlayerPrefs.SetInt("SelectedLevel", 3);
		Application.LoadLevel("Gameplay");
		Frames(1);
		// Going to the next level rebuilds the scene, so the controller is looked up again after
		// the frame.
		Object.FindObjectOfType<GameplayController>().NextLevelClick();
		Frames(1);
		GameplayController gpc = Object.FindObjectOfType<GameplayController>();
		Assert.Equal(4, gpc.CurrentLevel);
		// Level 4 is the last of the five, so a further next click keeps SelectedLevel at 4.
		gpc.NextLevelClick();
		Assert.Equal(4, PlayerPrefs.GetInt("SelectedLevel"));
		// Time is frozen by hand here to show that restart sets the scale back to 1 before
		// reloading.
		Time.timeScale = 0f;
		gpc.LevelRestart();
		Assert.Equal(1f, Time.timeScale);
		Frames(1);
		Assert.NotSame(gpc, Object.FindObjectOfType<GameplayController>());
		Assert.Equal(1, Application.loadedLevel);
		// Exactly one interstitial is logged across the next-level, restart and menu calls.
		Object.FindObjectOfType<GameplayController>().BackToMainMenu();
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Count("Show AdmobInter"));
	}

	[Fact]
	public void ResetPlayerLiftsTheCarAndLevelObjectsSwitch() {
		GameplayController gpc = Gameplay();
		Frames(1);
		gpc.SelectedCar = Make("Car");
		gpc.SelectedCar.transform.position = new Vector3(1f, 2f, 3f);
		gpc.SelectedCar.transform.rotation = Quaternion.Euler(30f, 45f, 60f);
		// Reset lifts the car to y = 7 and keeps only its yaw: (30, 45, 60) becomes (0, 45, 0).
		gpc.ResetPlayer();
		Assert.Equal(7f, gpc.SelectedCar.transform.position.y);
		Assert.Equal(new Vector3(0f, 45f, 0f), gpc.SelectedCar.transform.eulerAngles);
		LevelInfo info = gpc.LevelsInfoArray[0];
		// Level 0's enable list starts inactive and its disable list starts active; the two calls
		// flip both.
		gpc.EnableLevelObjects();
		gpc.DisableLevelObjects();
		Assert.True(info.levelEnableObjects[0].activeSelf);
		Assert.False(info.levelDisAbleObjects[0].activeSelf);
	}

	/// <summary>
	/// Builds three checkpoints under level 0, with only the first active. Each points to the next,
	/// and the last is marked final.
	/// </summary>
	static checkPointHandler[] Route(GameplayController gpc) {
		checkPointHandler[] route = Enumerable.Range(0, 3).Select(i => Make("CheckPoint " + i, gpc.Levels[0].transform, i == 0).AddComponent<checkPointHandler>()).ToArray();
		route[0].nextCheckPoint = route[1].gameObject;
		route[1].nextCheckPoint = route[2].gameObject;
		route[2].isFinalCheckPoint = true;
		return route;
	}

	[Fact]
	public void CheckpointsLeadToTheCompleteScreen() {
		GameplayController gpc = Gameplay();
		checkPointHandler[] route = Route(gpc);
		Frames(1);
		Collider player = gpc.SelectedPlayer.GetComponent<Collider>();
		// A contact with a tag other than Player must not pass the checkpoint.
		route[0].gameObject.SendMessage("OnTriggerEnter", Contact("Crash"));
		Assert.True(route[0].gameObject.activeSelf);
		for (int i = 0; i < 3; i++) {
			// Each player pass hides that checkpoint and shows the next one. The frame after the
			// final pass opens the complete screen.
			route[i].gameObject.SendMessage("OnTriggerEnter", player);
			Assert.False(route[i].gameObject.activeSelf);
			if (i < 2) {
				Assert.True(route[i + 1].gameObject.activeSelf);
			}
			Frames(1);
		}
		Assert.True(gpc.levelCompleteScreen.activeSelf);
	}

	[Fact]
	public void FinalCheckpointWithEndAnimationPlaysItInstead() {
		GameplayController gpc = Gameplay();
		// The first checkpoint is made final and given the end-animation flag, so a single contact
		// ends the route.
		checkPointHandler final = Route(gpc)[0];
		final.isFinalCheckPoint = true;
		final.EndAnimationFalg = true;
		final.washboxflag = true;
		final.washbox = Make("WashBox");
		final.washbox.AddComponent<Animator>().enabled = false;
		final.CanvasControl = Make("Controls");
		final.EndAnimation = Make("EndAnimation", null, false);
		Frames(1);
		// With the flag set, this contact must hide the player, start the wash box animator, hide
		// the controls and play the end animation. The complete screen stays closed.
		final.gameObject.SendMessage("OnTriggerEnter", gpc.SelectedPlayer.GetComponent<Collider>());
		Assert.False(gpc.SelectedPlayer.activeSelf);
		Assert.True(final.washbox.GetComponent<Animator>().enabled);
		Assert.False(final.CanvasControl.activeSelf);
		Assert.True(final.EndAnimation.activeSelf);
		Assert.False(gpc.levelCompleteScreen.activeSelf);
	}

	[Fact]
	public void DestinationCompletesTheLevelWhileTrainsAndHazardsFailIt() {
		GameplayController gpc = Gameplay();
		GameObject goal = Make("Destination");
		goal.AddComponent<Level1DestinationController>();
		GameObject trainGoal = Make("TrainDestination");
		trainGoal.AddComponent<Level1DestinationController>();
		GameObject hazard = Make("Hazard");
		hazard.AddComponent<LevelFailed>();
		Frames(2);
		Collider player = gpc.SelectedPlayer.GetComponent<Collider>();
		// The player reaching the destination opens the complete screen and hides the destination.
		goal.SendMessage("OnTriggerEnter", player);
		Assert.True(gpc.levelCompleteScreen.activeSelf);
		Assert.False(goal.activeSelf);
		// After completion, these three contacts may add only one failure and no second
		// completion, as the counts below check.
		trainGoal.SendMessage("OnTriggerEnter", Contact("Train"));
		trainGoal.SendMessage("OnTriggerEnter", player);
		hazard.SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, Count("level failed form gpc"));
		Assert.Equal(1, Count("level complete form gpc"));
		// Crash and FootPathTraffic contacts on a hazard each log one failure, which brings the
		// total to 3.
		hazard.SendMessage("OnTriggerEnter", Contact("Crash"));
		hazard.SendMessage("OnTriggerEnter", Contact("FootPathTraffic"));
		Assert.Equal(3, Count("level failed form gpc"));
	}

	/// <summary>
	/// Level 0 uses one inactive object as both its start animation and its cut scene. The level's
	/// disable object is turned off so its return can be seen. The handler gets three inactive
	/// vehicles, effect objects, a ram animator, a fill image at zero width and a bus material with
	/// a clean texture.
	/// </summary>
	static cutSceneHandler CutScene(GameplayController gpc) {
		LevelInfo info = gpc.LevelsInfoArray[0];
		info.havestartAnimation = true;
		info.LevelStartAnimation = info.cutScene = Make("CutScene", null, false);
		info.levelDisAbleObjects[0].SetActive(false);
		cutSceneHandler handler = Make("CutSceneHandler").AddComponent<cutSceneHandler>();
		handler.cutscene1 = info.cutScene;
		handler.vehicles = Enumerable.Range(0, 3).Select(i => Make("Vehicle " + i, null, false)).ToArray();
		handler.WaterFallObject = Make("Water", null, false);
		handler.WhiteSmoke = Make("Smoke", null, false);
		handler.CanvasControls = Make("Controls", null, false);
		handler.ram = Make("Ram");
		handler.ram.AddComponent<Animator>();
		handler.fillingImage = Make("Filling").AddComponent<Image>();
		handler.fillingImage.transform.localScale = new Vector3(0f, 1f, 1f);
		handler.ChangeTextures = true;
		handler.busmaterail = new Material();
		handler.busCleanTexture = new Texture();
		return handler;
	}

	[Fact]
	public void CutSceneShowsTheVehicleAndItsCamerasStartAndEndPlay() {
		Prefs(1, 0);
		GameplayController gpc = Gameplay();
		cutSceneHandler handler = CutScene(gpc);
		Frames(1);
		// Skill 1 shows vehicles[1], and the cut scene plays as the start animation.
		Assert.True(handler.vehicles[1].activeSelf);
		Assert.True(handler.cutscene1.activeSelf);

		// The first camera's end hides the cut scene and starts play: players[1] appears, the
		// objective screen opens and the level's disable object is back on.
		handler.gameObject.SendMessage("CameraOneAnimationEnd");
		Assert.False(handler.cutscene1.activeSelf);
		Assert.True(gpc.players[1].activeSelf);
		Assert.True(gpc.levelObjectiveScreen.activeSelf);
		Assert.True(gpc.LevelsInfoArray[0].levelDisAbleObjects[0].activeSelf);

		// The second camera's end restores the controls and completes the level.
		handler.gameObject.SendMessage("SecondCamAnimEnd");
		Assert.True(handler.CanvasControls.activeSelf);
		Assert.True(gpc.levelCompleteScreen.activeSelf);
	}

	[Fact]
	public void SkipStartsPlayAndCutSceneEndWashesFillsGasOrCompletes() {
		Prefs(1, 0);
		GameplayController gpc = Gameplay();
		cutSceneHandler handler = CutScene(gpc);
		Frames(1);
		// Skipping does the same hand-over as the first camera's end.
		gpc.SkipCutScene();
		Assert.False(handler.cutscene1.activeSelf);
		Assert.True(gpc.LevelsInfoArray[0].levelDisAbleObjects[0].activeSelf);
		gpc.DisableLevelObjectiveScreen();
		handler.waterFallflag = true;
		// With waterFallflag set, the waterfall is still on at 4.9 s and off by 5.1 s of 0.1 s
		// frames. At that point the clean texture is applied, smoke starts and the ram's
		// SecoondAnimRam bool is set. The smoke is gone 21 frames later.
		handler.CutSceneEnd();
		Frames(49);
		Assert.True(handler.WaterFallObject.activeSelf);
		Frames(2);
		Assert.False(handler.WaterFallObject.activeSelf);
		Assert.Same(handler.busCleanTexture, handler.busmaterail.mainTexture);
		Assert.True(handler.WhiteSmoke.activeSelf);
		Assert.True(handler.ram.GetComponent<Animator>().GetBool("SecoondAnimRam"));
		Frames(21);
		Assert.False(handler.WhiteSmoke.activeSelf);

		handler.waterFallflag = false;
		handler.isGasFilling = true;
		// With isGasFilling set, the waterfall runs until between 6.9 and 7.1 s and the fill image
		// grows past 0.3 in x. The level is not completed.
		handler.CutSceneEnd();
		Frames(69);
		Assert.True(handler.WaterFallObject.activeSelf);
		Assert.True(handler.fillingImage.transform.localScale.x > 0.3f);
		Frames(2);
		Assert.False(handler.WaterFallObject.activeSelf);
		Assert.False(gpc.levelCompleteScreen.activeSelf);

		handler.isGasFilling = false;
		// With neither flag set, the level completes at once.
		handler.CutSceneEnd();
		Assert.True(gpc.levelCompleteScreen.activeSelf);
	}
}
