/*
 * Drives the race scene through frames, key presses, touches and placed objects, and checks what
 * the player sees and what is kept in PlayerPrefs. Most tests start from Scene.Race, which resets
 * the engine, turns sound on and sets the tutorial step, then advance time with Run in 0.02 s
 * frames. Meet puts an object where the car is for one frame, so the car touches it. PlayerPrefs
 * carry over a scene load, so several tests call Application.LoadLevel and RaceScene.Build to
 * check what a second race keeps.
 */
using FMOD.Studio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Reads the private playerEvt field by reflection, casts it to an FMOD EventInstance and
	/// returns that event's current volume, so tests can see pause and sound settings.
	/// </summary>
	static float Volume (PlayerSound sound)
	{
		((EventInstance)Scene.Field (sound, "playerEvt")).getVolume (out float volume);
		return volume;
	}

	[Fact]
	public void TheStartRunsThreeLapsToLevelCompleteWithTheCashInTheTotal ()
	{
		// Runs the program's entry point with a script of number and key pairs, then checks the
		// end state: level complete shown, the lap counter one past three laps, level 2 unlocked
		// and some cash banked.
		typeof (RaceScene).Assembly.EntryPoint.Invoke (null, new object[] { new[] { "6:Right", "9:Up", "12:Escape", "13:Escape", "16:Down", "20:Left" } });
		Assert.True (GameObject.Find ("Canvas/LevelComplete").activeSelf);
		Assert.Equal (4, Scene.Field (GameObject.Find ("Lap Line").GetComponent<LapsManager> (), "currentLap"));
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_LEVEL2_LOCKED"));
		Assert.True (PlayerPrefs.GetInt ("TOTAL_CASH") > 0);
	}

	[Fact]
	public void TheFirstRaceTeachesLaneChangeThenBoostThenSlowMotionAndTheNextRaceSkipsIt ()
	{
		var race = Scene.Race (tutorial: 0);
		// The car stands still until about 5 s (see the next test), so 5.1 s puts the race just
		// past the start, where the first hint shows.
		race.Run (5.1f);
		Assert.True (race.swipeHelp.activeSelf);
		// Up is pressed while only the lane hint shows; the count checked here is 3, and the later
		// Up takes it to 2, so the steps go in order: lane change, then boost, then slow motion.
		Scene.Key (KeyCode.UpArrow, race);
		Assert.Equal (3, PlayerPrefs.GetInt ("Boost_PickUNum"));
		Scene.Key (KeyCode.RightArrow, race);
		Assert.Equal (5f, race.car.transform.localPosition.x);
		Assert.False (race.swipeHelp.activeSelf);
		Assert.True (race.upHelp.activeSelf);
		Scene.Key (KeyCode.UpArrow, race);
		Assert.Equal (2, PlayerPrefs.GetInt ("Boost_PickUNum"));
		Assert.False (race.upHelp.activeSelf);
		Assert.True (race.downHelp.activeSelf);
		race.Run (5f);
		Scene.Key (KeyCode.DownArrow, race);
		Assert.False (race.downHelp.activeSelf);
		Assert.False (race.tutorial.enabled);

		// Reloading with the tutorial already done leaves every hint hidden and the touch lock
		// off.
		Application.LoadLevel ("Level 1");
		race = RaceScene.Build ();
		race.Run (5.1f);
		Assert.False (race.tutorial.enabled);
		Assert.False (race.swipeHelp.activeSelf);
		Assert.False (race.player.touchLockDown);
	}

	[Fact]
	public void TheCarWaitsThenSpeedsUpChangesLanesBoostsSlowsTimeAndBrakesInTurns ()
	{
		var race = Scene.Race ();
		// At 4.9 s the car has not moved; by about 7.9 s it runs at 100 to 101.
		race.Run (4.9f);
		Assert.Equal (0f, race.mover.speed);
		race.Run (3f);
		Assert.InRange (race.mover.speed, 100f, 101f);
		// Lanes are 5 apart and clamped: from 0, two Lefts stop at -5, and from -5, three Rights
		// stop at 5.
		Scene.Key (KeyCode.LeftArrow, race);
		Scene.Key (KeyCode.LeftArrow, race);
		Assert.Equal (-5f, race.car.transform.localPosition.x);
		for (int i = 0; i < 3; i++) Scene.Key (KeyCode.RightArrow, race);
		Assert.Equal (5f, race.car.transform.localPosition.x);

		int boosts = PlayerPrefs.GetInt ("Boost_PickUNum");
		Scene.Key (KeyCode.UpArrow, race);
		Assert.Equal (boosts - 1, PlayerPrefs.GetInt ("Boost_PickUNum"));
		race.Run (2f);
		// A boost takes speed above 120 within 2 s and lets it fall back into 100 to 110 within 4
		// more.
		Assert.True (race.mover.speed > 120f);
		race.Run (4f);
		Assert.InRange (race.mover.speed, 100f, 110f);

		PlayerPrefs.SetInt ("Slow_PickUpNum", 1);
		Scene.Key (KeyCode.DownArrow, race);
		// Slow motion halves the time scale and restores it between 4.9 and 5.1 s of run time.
		Assert.Equal (0.5f, Time.timeScale);
		race.Run (4.9f);
		Assert.Equal (0.5f, Time.timeScale);
		race.Run (0.2f);
		Assert.Equal (1f, Time.timeScale);

		// With none left, nothing is spent and the speed stays.
		PlayerPrefs.SetInt ("Boost_PickUNum", 0);
		Scene.Key (KeyCode.UpArrow, race);
		race.Run (2f);
		Assert.Equal (0, PlayerPrefs.GetInt ("Boost_PickUNum"));
		Assert.InRange (race.mover.speed, 100f, 110f);

		// A collider tagged TurnEnter makes the car brake and sets the vehicle animator's Veh
		// integer to 1.
		var turn = new GameObject ("Turn") { tag = "TurnEnter" };
		turn.AddComponent<BoxCollider> ();
		float speed = race.mover.speed;
		race.Meet (turn);
		Assert.True (race.mover.speed < speed);
		Assert.Equal (1, GameObject.Find ("Vehicle").GetComponentInChildren<Animator> ().GetInteger ("Veh"));
	}

	[Fact]
	public void ASwipeChangesTheLaneOncePerTouch ()
	{
		var race = Scene.Race ();
		race.Run (5.1f);
		// One swipe: a press at x 100, two moves to 200 and 300, then release; both moves come in
		// the same touch, yet the car moves one lane, from 0 to 5.
		foreach (var (phase, x) in new[] { (TouchPhase.Began, 100f), (TouchPhase.Moved, 200f), (TouchPhase.Moved, 300f), (TouchPhase.Ended, 300f) }) {
			Engine.Touch (new Touch { phase = phase, position = new Vector2 (x, 100f) });
			race.Frame (0.02f);
		}
		Assert.Equal (5f, race.car.transform.localPosition.x);
	}

	[Fact]
	public void PickUpsStandAtTheirWaypointsEachGivesItsOwnAndComesBack ()
	{
		var race = Scene.Race ();
		race.Frame (0.02f);
		// Pick-ups are found as "(Clone)" copies; cash stands on path child 40, health on child
		// 310 moved 7 along z.
		Assert.Equal (race.path.GetChild (40).position, Scene.PickUp ("CashPickUp").transform.position);
		Assert.Equal (race.path.GetChild (310).position + new Vector3 (0f, 0f, 7f), Scene.PickUp ("HealthPickUp").transform.position);

		var cash = Scene.PickUp ("CashPickUp");
		race.Meet (cash);
		Assert.Equal ("10", race.cashText.text);
		Assert.False (cash.activeSelf);
		// The collected cash is moved away so that later frames don't meet it again when it comes
		// back.
		cash.transform.position = new Vector3 (0f, 100f, 0f);
		var fuel = Scene.PickUp ("FuelPickUp");
		race.fuelBar.fillAmount = 0.5f;
		race.Meet (fuel);
		// Fuel adds 0.3 (0.5 to 0.8) and is capped at 1, so 0.95 goes to 1, not 1.25; health adds
		// 0.2 (0.6 to 0.8).
		Assert.Equal (0.8f, race.fuelBar.fillAmount, 3);
		fuel.SetActive (true);
		race.fuelBar.fillAmount = 0.95f;
		race.Meet (fuel);
		Assert.Equal (1f, race.fuelBar.fillAmount);
		race.healthBar.fillAmount = 0.6f;
		race.Meet (Scene.PickUp ("HealthPickUp"));
		Assert.Equal (0.8f, race.healthBar.fillAmount, 3);
		race.Meet (Scene.PickUp ("BoostPickUp"));
		Assert.Equal ("1", race.boostText.text);
		Assert.True (race.boostPlus1.activeSelf);
		race.Meet (Scene.PickUp ("RevivePickUp"));
		Assert.Equal (1, PlayerPrefs.GetInt ("REVIVE_PICKUP_NUMBERS"));
		// The slow-motion count on the screen goes up with the pick-up.
		race.Meet (Scene.PickUp ("MotionPickUp"));
		Assert.Equal ("1", race.slowMotionText.text);
		Assert.True (race.motionPlus1.activeSelf);

		// The "+1" markers hide after about 3 s; the cash pick-up is active again by 5.1 s after
		// it was taken.
		race.Run (3.1f);
		Assert.False (race.boostPlus1.activeSelf);
		Assert.False (race.motionPlus1.activeSelf);
		race.Run (2f);
		Assert.True (cash.activeSelf);
	}

	[Fact]
	public void EachRaceCountsOnlyItsOwnCashIntoTheTotal ()
	{
		var race = Scene.Race ();
		race.Frame (0.02f);
		race.Meet (Scene.PickUp ("CashPickUp"));
		race.Meet (Scene.PickUp ("CashPickUp"));
		race.gm.ShowLevelCompleteObjects ();
		race.Frame (0.02f);
		// Two cash pick-ups bank 20 when the level completes.
		Assert.Equal (20, PlayerPrefs.GetInt ("TOTAL_CASH"));

		Application.LoadLevel ("Level 2");
		race = RaceScene.Build ();
		race.Frame (0.02f);
		race.Meet (Scene.PickUp ("CashPickUp"));
		Assert.Equal ("10", race.cashText.text);
		race.gm.ShowLevelCompleteObjects ();
		race.Frame (0.02f);
		// The second race shows "10" and the total goes from 20 to 30, not 40: only the new race's
		// cash is added.
		Assert.Equal (30, PlayerPrefs.GetInt ("TOTAL_CASH"));
	}

	[Fact]
	public void FuelDrainsOnceEveryControlIsFreeAndEmptyFailsTheLevel ()
	{
		var race = Scene.Race (tutorial: 1);
		// At tutorial step 1 the fuel stays full for 6 s; at step 4 it drains.
		race.Run (6f);
		Assert.Equal (1f, race.fuelBar.fillAmount);
		PlayerPrefs.SetInt ("Tutorial", 4);
		Application.LoadLevel ("Level 1");
		race = RaceScene.Build ();
		race.Run (6f);
		Assert.True (race.fuelBar.fillAmount < 1f);
		// With the tank nearly empty the car slows first, and the failed screen appears only after
		// several more seconds.
		race.fuelBar.fillAmount = 0.01f;
		race.Run (1f);
		float speed = race.mover.speed;
		race.Run (1f);
		Assert.True (race.mover.speed < speed);
		Assert.False (race.failed.activeSelf);
		race.Run (4f);
		Assert.True (race.failed.activeSelf);
		// After a failure, completing the level shows nothing.
		race.gm.ShowLevelCompleteObjects ();
		Assert.False (race.complete.activeSelf);
	}

	[Fact]
	public void PlayerFuelRunningOutShowsTheLevelFailedScreenThreeSecondsLater ()
	{
		var race = Scene.Race ();
		var fuel = Scene.Add<Image> ("Fuel");
		fuel.fillAmount = 0.01f;
		fuel.gameObject.AddComponent<PlayerFuel> ().GameManager = race.gm;
		// The bar empties within 0.5 s and stores why; the failed screen stays hidden at 2.9 s and
		// shows by 3.3 s.
		race.Run (0.5f);
		Assert.Equal (1, PlayerPrefs.GetInt ("FUEL_ENDED"));
		Assert.Equal ("Fuel Ended", PlayerPrefs.GetString ("LEVEL_FAILED_REASON"));
		race.Run (2.4f);
		Assert.False (race.failed.activeSelf);
		race.Run (0.4f);
		Assert.True (race.failed.activeSelf);
	}

	[Fact]
	public void HitsTakeHealthTheHitCarComesBackAndTheLastHitFailsTheLevel ()
	{
		var race = Scene.Race ();
		// With two hits allowed, each hit takes half the health: 1 to 0.5.
		race.player.maxAllowHit = 2;
		race.Run (5.1f);
		Scene.Key (KeyCode.RightArrow, race);
		var opponent = race.opponents.myCar_1;
		var place = opponent.transform.localPosition;
		race.Meet (opponent);
		Assert.Equal (0.5f, race.healthBar.fillAmount);
		// myCar_1 stands at x 0 and myCar_2 at -5 (see the opponents test) while the player stays
		// at 5, so the clip name, Mid or Left, goes with the car that was hit.
		Assert.StartsWith ("CarHit_Mid", Assert.Single (opponent.GetComponent<Animation> ().played));
		Assert.False (opponent.GetComponent<BoxCollider> ().enabled);
		// Within 6 s the car that was hit is back in its place and can be hit again.
		race.Run (6f);
		Assert.Equal (place, opponent.transform.localPosition);
		Assert.True (opponent.GetComponent<BoxCollider> ().enabled);
		race.Meet (race.opponents.myCar_2);
		Assert.StartsWith ("CarHit_Left", Assert.Single (race.opponents.myCar_2.GetComponent<Animation> ().played));
		// The second, last allowed hit shows the failed screen between 4.9 and 5.1 s later.
		race.Run (4.9f);
		Assert.False (race.failed.activeSelf);
		race.Run (0.2f);
		Assert.True (race.failed.activeSelf);
	}

	[Fact]
	public void EachPassCountsALapAndCrossingAfterTheLastCompletesTheLevel ()
	{
		var race = Scene.Race ();
		race.Run (5.1f);
		Scene.Key (KeyCode.RightArrow, race);
		// Each of three passes shows its lap as "n/3"; semiFinal stays false until the third pass.
		for (int lap = 1; lap <= 3; lap++) {
			Assert.False (LapsManager.semiFinal);
			race.Meet (race.laps.gameObject);
			Assert.Equal (lap + "/3", race.lapText.text);
			race.Run (5.1f);
		}
		Assert.True (LapsManager.semiFinal);
		int boosts = PlayerPrefs.GetInt ("Boost_PickUNum"), slowMotions = PlayerPrefs.GetInt ("Slow_PickUpNum");
		// The pass after the last lap sets crossTheLine; the car then stops, and the complete
		// screen appears at about 5 s, unlocking level 2 and giving one boost and one slow motion.
		race.Meet (race.laps.gameObject);
		Assert.True (LapsManager.crossTheLine);
		race.Run (4.9f);
		Assert.True (race.mover.speed < 1f);
		Assert.False (race.complete.activeSelf);
		race.Run (0.2f);
		Assert.True (race.complete.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_LEVEL2_LOCKED"));
		Assert.Equal (boosts + 1, PlayerPrefs.GetInt ("Boost_PickUNum"));
		Assert.Equal (slowMotions + 1, PlayerPrefs.GetInt ("Slow_PickUpNum"));
		// Once the level is complete, the failed screen can no longer show.
		race.gm.ShowLevelFailedObjects ();
		Assert.False (race.failed.activeSelf);
	}

	[Fact]
	public void EscapePausesAndResumesAndTheButtonsLoadTheirScenes ()
	{
		var race = Scene.Race ();
		race.Run (1f);
		// Escape pauses time and mutes the engine event; a second Escape undoes both.
		Scene.Key (KeyCode.Escape, race);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (race.pause.activeSelf);
		Assert.Equal (0f, Volume (race.sound));
		Scene.Key (KeyCode.Escape, race);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (race.pause.activeSelf);
		Assert.Equal (1f, Volume (race.sound));

		// Reloading shows the loading screen, reads "25%" after one frame and loads within 0.1 s;
		// the main menu button loads at once, with no frames run.
		race.gm.OnCurrentScene ();
		Assert.True (race.loading.activeSelf);
		race.Frame (0.02f);
		Assert.Equal ("25%", race.loadingText.text);
		race.Run (0.1f);
		Assert.Equal ("Level 1", Application.loadedLevelName);
		race = RaceScene.Build ();
		race.Frame (0.02f);
		race.gm.OnNextScene ();
		race.Run (0.1f);
		Assert.Equal ("Level 2", Application.loadedLevelName);
		RaceScene.Build ().gm.OnMainMenuScene ();
		Assert.Equal ("3. Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheEngineSoundFollowsTheSpeedAndTheSoundSetting ()
	{
		var race = Scene.Race ();
		race.Run (8f);
		var engine = (EventInstance)Scene.Field (race.sound, "playerEvt");
		engine.getParameter ("Rpm", out var rpm);
		engine.getParameter ("Load", out var load);
		rpm.getValue (out float rpmValue);
		load.getValue (out float loadValue);
		// Rpm runs from 1000 to 11000 and Load from -2000 to 0 as speed goes from 0 to 120; at 60
		// they are 6000 and -1000.
		Assert.Equal (1000 + 10000 * race.mover.speed / 120, rpmValue, 1);
		Assert.Equal (-2000 + 2000 * race.mover.speed / 120, loadValue, 1);
		race.sound.PauseEvent ();
		Assert.Equal (0f, Volume (race.sound));
		race.sound.PlayEvent ();
		Assert.Equal (1f, Volume (race.sound));
		// With SOUND set to 0, PlayEvent keeps the volume at 0.
		PlayerPrefs.SetInt ("SOUND", 0);
		race.sound.PlayEvent ();
		Assert.Equal (0f, Volume (race.sound));

		// Leaving the race stops the engine sound and frees it.
		Application.LoadLevel ("3. Main Menu");
		// After leaving, the handle is invalid and the state reads as stopped.
		Assert.Equal (FMOD.RESULT.ERR_INVALID_HANDLE, engine.getPlaybackState (out var state));
		Assert.Equal (PLAYBACK_STATE.STOPPED, state);
	}

	[Fact]
	public void OpponentsTakeTheirLanesRushToTheirStartWaitAndGoOnWhenThePlayerComes ()
	{
		var race = Scene.Race ();
		race.Frame (0.02f);
		var ai = race.opponents;
		// On the first frame the opponents are in their lanes, myCar_1 still hidden, and their
		// mover runs at 200; after 2 s both show and it slows to 5.
		Assert.False (ai.myCar_1.activeSelf);
		Assert.Equal (0f, ai.myCar_1.transform.localPosition.x);
		Assert.Equal (-5f, ai.myCar_2.transform.localPosition.x);
		Assert.Equal (200f, ai.myHomove.speed);
		race.Run (2f);
		Assert.True (ai.myCar_1.activeSelf && ai.myCar_2.activeSelf);
		Assert.Equal (5f, ai.myHomove.speed);
		// Meeting TakePosition sets the mover to 25 and turns the AI script off.
		race.Meet (GameObject.Find ("TakePosition"));
		Assert.Equal (25f, ai.myHomove.speed);
		Assert.False (ai.enabled);

		// A group of one car, its mover left for Awake to find.
		var group = Scene.Obj ("One Car");
		// The hoMove is added before the AI, so when the group becomes active the AI's Awake takes
		// this mover and sets it to 25.
		var mover = group.AddComponent<hoMove> ();
		mover.path = race.path;
		RaceScene.Obj ("Opponent", group.transform);
		var one = group.AddComponent<OpponentCars_AI> ();
		one.insideCarAre = 1;
		group.SetActive (true);
		Assert.Same (mover, one.myHomove);
		Assert.Equal (25f, mover.speed);
		race.Frame (0.02f);
		Assert.True (one.myCar_1.activeSelf);
	}
}
