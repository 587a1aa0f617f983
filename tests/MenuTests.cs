/*
 * Each test resets Engine, builds one menu scene's script with Scene's helpers, drives it through
 * its button methods, Escape presses and frames, and checks sprites, PlayerPrefs, active panels
 * and the loaded level name. Application.LoadLevel only empties the scene of unkept objects and
 * records the name, so a test that comes back to a scene builds its script again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GM_Main_Menu MainMenu ()
	{
		var menu = Scene.Script<GM_Main_Menu> ("Menu");
		// Animation records each name it plays, which the Facebook check reads.
		menu.facebookbtn.AddComponent<Animation> ();
		menu.nextScene = "5. HiluxShop";
		return menu;
	}

	static CarShop Shop ()
	{
		var shop = Scene.Script<CarShop> ("Shop");
		shop.playerBody.AddComponent<Renderer> ();
		shop.nextScene = "7. Level Selection";
		shop.previousScene = "3. Main Menu";
		return shop;
	}

	[Fact]
	public void MainMenuSwitchesSoundOpensTheQuitPanelStartsQuitsAndShakesTheFacebookButton ()
	{
		Engine.Reset ();
		var menu = MainMenu ();
		// With PlayerPrefs empty, SOUND reads 0, so the first frame shows the off sprite and mutes
		// AudioListener.
		Engine.Frame (0.02f);
		Assert.Equal (menu.SoundOffImage, menu.SoundButtonn.sprite);
		Assert.Equal (0f, AudioListener.volume);
		menu.SoundButtonManager ();
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND"));
		Assert.Equal (menu.SoundOnImage, menu.SoundButtonn.sprite);
		Assert.Equal (1f, AudioListener.volume);

		// The reload drops the menu, so a fresh one is built to see that the saved SOUND of 1
		// comes back as the on sprite.
		Application.LoadLevel ("3. Main Menu");
		menu = MainMenu ();
		Engine.Frame (0.02f);
		Assert.Equal (menu.SoundOnImage, menu.SoundButtonn.sprite);
		menu.SoundButtonManager ();
		Assert.Equal (0, PlayerPrefs.GetInt ("SOUND"));
		Assert.Equal (0f, AudioListener.volume);

		// Escape opens the quit panel in place of the main one, and a second press brings the main
		// one back.
		Scene.Key (KeyCode.Escape);
		Assert.True (menu.QuitObj.activeSelf);
		Assert.False (menu.MainObj.activeSelf);
		Scene.Key (KeyCode.Escape);
		Assert.True (menu.MainObj.activeSelf);
		Scene.Run (10.5f);
		Assert.Equal (new[] { "facebookVib", "facebookVib" }, menu.facebookbtn.GetComponent<Animation> ().played);
		// ShareURL only prints, so the console is captured to find the store link built from
		// bundleIdentifier.
		var output = System.Console.Out;
		var shared = new System.IO.StringWriter ();
		System.Console.SetOut (shared);
		Application.bundleIdentifier = "com.game.racer";
		menu.shareBT ();
		System.Console.SetOut (output);
		Assert.Contains ("https://play.google.com/store/apps/details?id=com.game.racer", shared.ToString ());
		menu.OnStartButton ();
		Assert.Equal ("5. HiluxShop", Application.loadedLevelName);
		// Application.Quit sets Engine.quit and stops the frame loop; the process runs on.
		menu.QuitGame ();
		Assert.True (Engine.quit);
	}

	[Fact]
	public void OpeningTheShopTakesNoCashAndThePurchaseButtonBuysOnlyWhatTheCashCovers ()
	{
		Engine.Reset ();
		// A starting cash of 25000 is still there after a second in the shop.
		PlayerPrefs.SetInt ("TOTAL_CASH", 25000);
		var shop = Shop ();
		Scene.Run (1f);
		Assert.Equal (25000, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Assert.Equal ("25000", shop.CashTExt.text);
		Assert.False (shop.InsuffCashImg.activeSelf);

		PlayerPrefs.SetInt ("Blue_Lock", 0);
		shop.OnBlueCar ();
		Assert.True (shop.blueLock.activeSelf);
		// Buying the locked blue car takes 10000 of the 25000, saves Blue_Lock as 1 and hides its
		// lock.
		shop.OnPurchaseButtonPressed ();
		Assert.Equal (15000, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Blue_Lock"));
		Assert.False (shop.blueLock.activeSelf);
		Assert.True (shop.NextBtn.activeSelf);
		shop.OnGreenCar ();
		// Green costs more than the 15000 left, so nothing is taken and the shortage notice shows.
		shop.OnPurchaseButtonPressed ();
		Assert.Equal (15000, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Assert.True (shop.InsuffCashImg.activeSelf);
	}

	[Fact]
	public void EachColourIsSavedAndShownAndPaintsTheRaceCarAndTheButtonsLoadTheirScenes ()
	{
		Engine.Reset ();
		Shop ();
		Engine.Frame (0.02f);
		// Escape goes to previousScene; that load removes the shop, so a new one is built.
		Scene.Key (KeyCode.Escape);
		Assert.Equal ("3. Main Menu", Application.loadedLevelName);
		var shop = Shop ();
		Engine.Frame (0.02f);
		var colours = new[] { "blue", "green", "orange", "red", "purple", "pink" };
		foreach (var colour in colours) {
			// Each picker is found by name, OnBlueCar through OnPinkCar, so the six colours share
			// one check.
			typeof (CarShop).GetMethod ("On" + char.ToUpper (colour[0]) + colour.Substring (1) + "Car").Invoke (shop, null);
			// Compared in lower case, so the capitals of the saved name don't matter.
			Assert.Equal (colour, PlayerPrefs.GetString ("Player_Car").ToLower ());
			// Only the chosen colour's status marker is active, and the car body takes that
			// colour's material.
			foreach (var other in colours) Assert.Equal (other == colour, ((GameObject)Scene.Field (shop, other + "Status")).activeSelf);
			Assert.Same (Scene.Field (shop, colour), shop.playerBody.GetComponent<Renderer> ().material);
		}
		shop.OnNextBtn ();
		Assert.Equal ("7. Level Selection", Application.loadedLevelName);
		shop.OnBackBtn ();
		Assert.Equal ("3. Main Menu", Application.loadedLevelName);
		// The last pick, pink, is still saved in Player_Car, and the race paints the player's car
		// with it.
		var race = RaceScene.Build ();
		race.Frame (0.02f);
		Assert.Same (race.player.pink, race.player.playerCar.material);
	}

	[Fact]
	public void LoadingShowsItsProgressUntilTheNextSceneIsLoaded ()
	{
		Engine.Reset ();
		var loading = Scene.Script<FakeLoading> ("Loading");
		loading.nextScene = "7. Level Selection";
		var seen = new List<string> ();
		// Engine.Frame steps the async load by 0.25 before any Update, so the text trails by one
		// frame; on the fifth step progress reaches 1, the level loads and Loading is removed
		// before Update, so 75% stays.
		for (int i = 0; i < 5; i++) {
			Engine.Frame (0.02f);
			seen.Add (loading.LoadingText.text);
		}
		Assert.Equal (new[] { "0%", "25%", "50%", "75%", "75%" }, seen);
		Assert.Equal ("7. Level Selection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionShowsEachLockAndLoadsTheChosenLevelOrGoesBack ()
	{
		Engine.Reset ();
		// A value of 1 under IS_LEVEL2_LOCKED shows level 2 unlocked; level 3, unset and so 0,
		// shows locked.
		PlayerPrefs.SetInt ("IS_LEVEL2_LOCKED", 1);
		var levels = Scene.Script<LevelSelectionManager> ("Levels");
		levels.level_2 = "Level 2";
		Engine.Frame (0.02f);
		Assert.True (levels.cir_2_UnLockImg.activeSelf);
		Assert.False (levels.cir_2_LockImg.activeSelf);
		Assert.True (levels.cir_3_LockImg.activeSelf);
		Assert.False (levels.cir_3_UnLockImg.activeSelf);
		levels.On_level_2 ();
		// Next starts an async load of the chosen level, which moves a quarter a frame and loads
		// within the 0.1 s run below.
		levels.OnNextBtn ();
		Assert.True (levels.LoadingObjects.activeSelf);
		Engine.Frame (0.02f);
		Assert.Equal ("25%", levels.LoadingText.text);
		Scene.Run (0.1f);
		Assert.Equal ("Level 2", Application.loadedLevelName);

		// The earlier manager went with the load, so a new one is added, this time with a previous
		// scene for Escape.
		Scene.Script<LevelSelectionManager> ("Levels").previousScene = "5. HiluxShop";
		Engine.Frame (0.02f);
		Scene.Key (KeyCode.Escape);
		Scene.Run (0.1f);
		Assert.Equal ("5. HiluxShop", Application.loadedLevelName);
	}

	[Fact]
	public void EarnedCashCountsDownIntoTheSavedTotal ()
	{
		Engine.Reset ();
		PlayerPrefs.SetInt ("CURRENT_CASH", 370);
		PlayerPrefs.SetInt ("TOTAL_CASH", 1000);
		var stats = Scene.Script<CashStatsManager> ();
		// The 370 earned is saved into the total at once, 1000 + 370 = 1370, while the shown
		// figures still start at 370 and 1000.
		Scene.Run (0.5f);
		Assert.Equal (1370, PlayerPrefs.GetInt ("TOTAL_CASH"));
		Assert.Equal ("370", stats.ECash.text);
		Assert.Equal ("1000", stats.TCash.text);
		// By 2.5 s the count has run down: earned shows 0, and total shows the saved 1370.
		Scene.Run (2f);
		Assert.Equal ("0", stats.ECash.text);
		Assert.Equal ("1370", stats.TCash.text);
	}

	[Fact]
	public void BackButtonQuitsWhenNoExitAdTakesIt ()
	{
		Engine.Reset ();
		Scene.Add<StartAppBackPlugin> ();
		Engine.Frame (0.02f);
		Assert.False (Engine.quit);
		// StartAppWrapper.onBackPressed returns false, so the Escape press ends in
		// Application.Quit.
		Scene.Key (KeyCode.Escape);
		Assert.True (Engine.quit);
	}
}
