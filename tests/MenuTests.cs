/*
 * Exercises the menu-side components: the skill and link menu, the level selection screen with
 * lock icons drawn from PlayerPrefs, and the MainMenus flow from level to vehicle to scene
 * loading. It also covers the vehicle carousel, Escape handling, the Loading scene and the simple
 * menu controller. Engine.AddScene gives scenes indices in registration order. LevelSelection and
 * Menus build button rows whose child 1 is the lock icon that Locks reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void MainMenuPicksSkillAndOpensItsLinks() {
		// The bundle identifier feeds the rate link, which is checked below as a market URL.
		Application.bundleIdentifier = "com.test.drive";
		MAinMenuHandler menu = Make("Menu").AddComponent<MAinMenuHandler>();
		menu.MainMenu = Make("MainMenu");
		menu.ExpertyLevelScreen = Make("Skill", null, false);
		menu.levelSelection = Make("LevelSelection", null, false);
		Frames(1);

		menu.PlayClick();
		Assert.True(menu.ExpertyLevelScreen.activeSelf);
		Assert.False(menu.MainMenu.activeSelf);
		menu.SetExpertyLevel(2);
		Assert.Equal(2, PlayerPrefs.GetInt("ExpertyLevel"));
		Assert.True(menu.levelSelection.activeSelf);
		Assert.False(menu.ExpertyLevelScreen.activeSelf);

		menu.BackToMainMenu();
		Assert.True(menu.MainMenu.activeSelf);
		// Going back to the main menu shows one interstitial.
		Assert.Equal(1, Count("Chartboost interstitial shown at Default"));
		menu.RateUSClick();
		menu.MoreAppsClick();
		Assert.Equal(1, Count("OpenURL market://details?id=com.test.drive"));
		Assert.Contains("OpenURL https://", Output);
		menu.ExitGame();
		Assert.True(Engine.quitRequested);
	}

	/// <summary>
	/// Five buttons, each with a label at child 0 and a lock at child 1.
	/// </summary>
	static levelSelectionController LevelSelection() {
		levelSelectionController selection = Make("LevelSelection").AddComponent<levelSelectionController>();
		selection.MainMenu = Make("MainMenu", null, false);
		selection.loadingImage = Make("Loading", null, false);
		selection.LevelsArray = Enumerable.Range(0, 5).Select(i => {
			GameObject button = Make("Level " + i, selection.transform);
			Make("Label", button.transform);
			Make("Lock", button.transform);
			return button;
		}).ToArray();
		return selection;
	}

	/// <summary>
	/// True wherever a button's lock icon is showing.
	/// </summary>
	static bool[] Locks(GameObject[] buttons) {
		return buttons.Select(b => b.transform.GetChild(1).gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void LevelSelectionShowsLocksAndLoadsAnUnlockedPick() {
		Engine.AddScene("MainMenu", () => { });
		Engine.AddScene("Gameplay", () => { });
		PlayerPrefs.SetInt("ExpertyLevel", 2);
		PlayerPrefs.SetInt("LevelLockExtreme", 3);
		PlayerPrefs.SetInt("LevelLockBiggner", 1);
		levelSelectionController selection = LevelSelection();
		Frames(1);
		// Skill 2 reads LevelLockExtreme: a value of 3 unlocks buttons 0 to 3 and leaves button 4
		// locked.
		Assert.Equal(new[] { false, false, false, false, true }, Locks(selection.LevelsArray));
		// Toggling the object off and on makes it read prefs again. Skill 0 reads
		// LevelLockBiggner, where a value of 1 unlocks two buttons.
		selection.gameObject.SetActive(false);
		PlayerPrefs.SetInt("ExpertyLevel", 0);
		selection.gameObject.SetActive(true);
		Assert.Equal(new[] { false, false, true, true, true }, Locks(selection.LevelsArray));

		// An unlocked pick stores the level, shows the loading image and hides the selection. The
		// scene load happens on the next frame, to index 1 because Gameplay was registered second.
		selection.LevelSelected(1);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.True(selection.loadingImage.activeSelf);
		Assert.False(selection.gameObject.activeSelf);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionOpensTheFirstLevelOnFreshPrefsAndIgnoresLockedPicks() {
		Engine.AddScene("Gameplay", () => { });
		PlayerPrefs.SetInt("ExpertyLevel", 1);
		levelSelectionController selection = LevelSelection();
		Frames(1);
		// No key is stored for skill 1, so the value reads 0 and only the first button is open.
		Assert.Equal(new[] { false, true, true, true, true }, Locks(selection.LevelsArray));

		// A locked pick changes nothing, and no scene has been loaded yet, so loadedLevel stays at
		// -1.
		selection.LevelSelected(1);
		Frames(1);
		Assert.True(selection.gameObject.activeSelf);
		Assert.Equal(-1, Application.loadedLevel);
		// Only Gameplay is registered here, so it loads as index 0.
		selection.GoToLevelPlay();
		Frames(1);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionBackRotatesTheAdNetworks() {
		levelSelectionController selection = LevelSelection();
		Make("Ads").AddComponent<AdsInitializerMainScript>();
		Frames(1);
		// Back uses a static counter that the base constructor resets, and it cycles through the
		// same three networks as gameplay does.
		for (int i = 0; i < 4; i++) {
			selection.BackToMAin();
		}
		Assert.True(selection.MainMenu.activeSelf);
		Assert.False(selection.gameObject.activeSelf);
		Assert.Equal(new[] { "Show AdmobInter", "Show UnityAd", "Show ChartBoost", "Show AdmobInter" }, Shown());
	}

	/// <summary>
	/// Builds a container of five level buttons and a carousel of three vehicles.
	/// </summary>
	MainMenus Menus() {
		MainMenus menus = Make("Menus").AddComponent<MainMenus>();
		menus.mainMenu = Make("Main");
		menus.levelSelectionMenu = Make("Levels", null, false);
		menus.vehicleSelectionMenu = Make("Vehicles", null, false);
		menus.levels = Make("LevelButtons");
		for (int i = 0; i < 5; i++) {
			GameObject button = Make("Level " + i, menus.levels.transform);
			Make("Label", button.transform);
			Make("Lock", button.transform);
		}
		menus.vehicleLock = Make("VehicleLock");
		menus.vehiclesSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		menus.vehiclesNames = new[] { "Car", "Bus", "Truck" };
		menus.vehicleImage = Make("VehicleImage").AddComponent<Image>();
		menus.vehicleName = Make("VehicleName").AddComponent<Text>();
		return menus;
	}

	[Fact]
	public void MainMenusUnlocksFromPrefsAndPlaysTheChosenLevel() {
		Engine.AddScene("MainMenu", () => Menus());
		Engine.AddScene("Gameplay", () => { });
		Engine.AddScene("Loading", () => Make("Loading").AddComponent<Loading>().mStart = Make("Spinner").transform);
		GameContants.UnlockedVehiclesStatus = new[] { true, false, false };
		// UNLOCK_LEVEL 2 unlocks buttons 1 and 2 of those read after the first. UNLOCK_VEHICLE2
		// sets vehicle 2's entry in the static status array.
		PlayerPrefs.SetInt("UNLOCK_LEVEL", 2);
		PlayerPrefs.SetInt("UNLOCK_VEHICLE2", 1);
		Application.LoadLevel("MainMenu");
		Frames(1);
		MainMenus menus = Object.FindObjectOfType<MainMenus>();
		// Skips the container's first button and looks the menu up anew each time, so it still
		// works after reloads.
		System.Func<bool[]> locks = () => Locks(Object.FindObjectOfType<MainMenus>().levels.transform.Cast<Transform>().Skip(1).Select(t => t.gameObject).ToArray());
		Assert.Equal(new[] { false, false, true, true }, locks());
		Assert.Equal(new[] { true, false, true }, GameContants.UnlockedVehiclesStatus);

		menus.PlayGame();
		Assert.True(menus.levelSelectionMenu.activeSelf);
		// Level 3 is locked, so the menu stays on level selection. Level 2 opens vehicle
		// selection, with the lock hidden for vehicle 0.
		menus.SelectLevel(3);
		Assert.True(menus.levelSelectionMenu.activeSelf);
		menus.SelectLevel(2);
		Assert.True(menus.vehicleSelectionMenu.activeSelf);
		Assert.False(menus.vehicleLock.activeSelf);

		// Selecting a vehicle loads the Loading scene (index 2) first, then Gameplay (index 1) a
		// frame later.
		menus.SelectVehicle();
		Frames(1);
		Assert.Equal(2, Application.loadedLevel);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		// Reloading the menu must give the same locks, read again from prefs.
		Application.LoadLevel("MainMenu");
		Frames(1);
		Assert.Equal(new[] { false, false, true, true }, locks());
	}

	[Fact]
	public void MainMenusCarouselWrapsBothWays() {
		MainMenus menus = Menus();
		Frames(1);
		// Bus (index 1) is shown with the lock. Two more steps wrap past Truck back to Car, and
		// stepping back from Car wraps around to Truck.
		menus.NextVehicle();
		Assert.Equal("Bus", menus.vehicleName.text);
		Assert.Same(menus.vehiclesSprites[1], menus.vehicleImage.sprite);
		Assert.True(menus.vehicleLock.activeSelf);
		menus.NextVehicle();
		menus.NextVehicle();
		Assert.Equal("Car", menus.vehicleName.text);
		Assert.False(menus.vehicleLock.activeSelf);
		menus.PreviousVehicle();
		Assert.Equal("Truck", menus.vehicleName.text);
		Assert.Same(menus.vehiclesSprites[2], menus.vehicleImage.sprite);
	}

	[Fact]
	public void MainMenusEscapeWalksBackAndQuits() {
		MainMenus menus = Menus();
		Frames(1);
		menus.PlayGame();
		menus.SelectLevel(0);
		// Escape from vehicle selection returns to level selection on the next frame. A second
		// Escape reaches the main menu without quitting.
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(menus.levelSelectionMenu.activeSelf);
		Assert.False(menus.vehicleSelectionMenu.activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Frames(2);
		Assert.True(menus.mainMenu.activeSelf);
		Assert.False(Engine.quitRequested);
		menus.ExistGame();
		Assert.True(Engine.quitRequested);
		menus.MoreGames();
		menus.RateUs();
		Assert.Equal(2, Count("OpenURL"));
	}

	[Fact]
	public void LoadingSpinsWhileItLoadsTheSavedScene() {
		// The spinner's transform is handed to the Loading component as mStart.
		Engine.AddScene("Loading", () => Make("Loading").AddComponent<Loading>().mStart = Make("Spinner").transform);
		Engine.AddScene("Gameplay", () => Make("Road"));
		// The scene index that the Loading component loads.
		GameContants.currentScene = 1;
		Application.LoadLevel("Loading");
		Frames(1);
		// One 0.1 s frame turns the spinner 50 degrees in z. The next frame replaces the scene
		// with index 1, and the Loading object is gone.
		Assert.Equal(50f, Object.FindObjectOfType<Loading>().mStart.eulerAngles.z, 3);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Object.FindObjectOfType<Loading>());
	}

	[Fact]
	public void MainMenuControllerOpensLevelSelectionAndExits() {
		Engine.AddScene("MainMenu", () => { });
		Engine.AddScene("LevelSelectionMode", () => { });
		MainMenuController controller = Make("Menu").AddComponent<MainMenuController>();
		Frames(1);
		// LevelSelectionMode is registered second, so it loads as index 1.
		controller.GotoLevelSelection();
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		controller.ExitButton();
		Assert.True(Engine.quitRequested);
	}
}
