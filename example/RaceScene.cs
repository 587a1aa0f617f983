// The engine's part for one race: the race scene that the scripts look up or are given, built as the engine
// would load it, with the game's scripts attached and their inspector fields set. Art and sound are blank
// placeholders; no game rule lives here.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates the whole scene in one pass and returns one instance whose fields give the runner
/// the objects and scripts it reads each frame and at the end.
/// </summary>
public class RaceScene {
	/// <summary>
	/// The 600 waypoints sit evenly on a circle of radius 160, so neighbours are about 2π·160/600 ≈
	/// 1.68 apart; LaneWidth is the sideways step for one unit of the car's CarLine value.
	/// </summary>
	public const int Waypoints = 600;
	public const float Radius = 160f, LaneWidth = 5f;

	public Transform path;
	public GameObject car, opponentCars, complete, failed, pause, loading;
	public GameObject swipeHelp, upHelp, downHelp, boostPlus1, motionPlus1;
	public PlayerCar_AI player;
	public hoMove mover;
	public Animator carAnimator;
	public GM gm;
	public LapsManager laps;
	public TutorialManager tutorial;
	public PlayerSound sound;
	public OpponentCars_AI opponents;
	public Image fuelBar, healthBar;
	public Text lapText, cashText, boostText, slowMotionText, speedText, loadingText;

	/// <summary>
	/// Both result screens are built inactive, so this stays false until a script makes either one
	/// active.
	/// </summary>
	public bool Over => complete.activeSelf || failed.activeSelf;

	// An object made active or not before its scripts are added, as the scene holds it.
	public static GameObject Obj (string name, Transform parent = null, bool active = true) {
		var go = new GameObject (name);
		go.SetActive (active);
		go.transform.parent = parent;
		return go;
	}

	static Text Label (string name, Transform parent) => Obj (name, parent).AddComponent<Text> ();

	// Blank sounds, materials and sprites, named after the fields they fill.
	public static T Blanks<T> (T script) {
		foreach (var f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue (script) == null && (f.FieldType == typeof (AudioClip) || f.FieldType == typeof (Material) || f.FieldType == typeof (Sprite))) {
				var blank = (UnityEngine.Object)Activator.CreateInstance (f.FieldType);
				blank.name = f.Name;
				f.SetValue (script, blank);
			}
		return script;
	}

	/// <summary>
	/// The prefab is built inactive, so its OnPlayerPass does not wake here; its tag is the same
	/// string as its name.
	/// </summary>
	static GameObject PickUp (string name) {
		var prefab = Obj (name, null, false);
		prefab.tag = name;
		prefab.AddComponent<BoxCollider> ().reach = 1.5f;
		prefab.AddComponent<OnPlayerPass> ();
		return prefab;
	}

	/// <summary>
	/// The waypoints come first because the car, the lap line and the TakePosition trigger are
	/// placed at waypoints 0, 10 and 135 by child index, which depends on the children having been
	/// added in that order.
	/// </summary>
	public static RaceScene Build () {
		var s = new RaceScene ();
		s.path = Obj ("MID-LINE", Obj ("Waypoint Manager").transform).transform;
		for (int i = 0; i < Waypoints; i++) {
			float angle = 2f * MathF.PI * i / Waypoints;
			Obj ("Waypoint " + i, s.path).transform.localPosition = new Vector3 (Radius * MathF.Cos (angle), 0f, Radius * MathF.Sin (angle));
		}
		Obj ("Main Camera");
		Obj ("LevelComplete Cam");

		var grandParent = Obj ("GrandParent");
		// Waypoint 0 is at angle 0, so the car group starts at (160, 0, 0).
		grandParent.transform.position = s.path.GetChild (0).position;
		s.mover = grandParent.AddComponent<hoMove> ();
		s.mover.path = s.path;
		var playerObjects = Obj ("PlayerObjects", grandParent.transform);
		s.car = Obj ("PlayerCars", playerObjects.transform);
		// This tag is the one TakePosition checks for.
		s.car.tag = "Player";
		s.carAnimator = s.car.AddComponent<Animator> ();
		s.car.AddComponent<AudioSource> ();
		s.car.AddComponent<BoxCollider> ().reach = 1.5f;
		Obj ("Shadow", playerObjects.transform).AddComponent<Animator> ().enabled = false;
		var body = Obj ("Body", Obj ("Vehicle", s.car.transform).transform);
		body.AddComponent<Animator> ();

		var canvas = Obj ("Canvas").transform;
		var play = Obj ("PlayScrn", canvas);
		s.cashText = Label ("Cash Text", Obj ("Cash", Obj ("LapsCash", play.transform).transform).transform);
		s.lapText = Label ("Lap Text", play.transform);
		s.boostText = Label ("Boost Text", play.transform);
		s.slowMotionText = Label ("SlowMotion Text", play.transform);
		s.speedText = Label ("Speed Text", play.transform);
		s.fuelBar = Obj ("Fuel Bar", play.transform).AddComponent<Image> ();
		s.healthBar = Obj ("Health Bar", play.transform).AddComponent<Image> ();
		var fuelTank = Obj ("Fuel Tank", play.transform);
		fuelTank.AddComponent<Animator> ();
		var healthImg = Obj ("Health", play.transform);
		healthImg.AddComponent<Animator> ();
		s.boostPlus1 = Obj ("Boost +1", play.transform, false);
		s.boostPlus1.AddComponent<SetFalseMe> ();
		s.motionPlus1 = Obj ("Motion +1", play.transform, false);
		s.motionPlus1.AddComponent<SetFalseMe> ();
		s.pause = Obj ("Pause", canvas, false);
		s.complete = Obj ("LevelComplete", canvas, false);
		s.failed = Obj ("LevelFailed", canvas, false);
		foreach (var screen in new[] { s.complete, s.failed }) {
			var stats = screen.AddComponent<CashStatsManager> ();
			stats.ECash = Label ("Earned Cash", screen.transform);
			stats.TCash = Label ("Total Cash", screen.transform);
		}
		s.loading = Obj ("Loading", canvas, false);
		s.loadingText = Label ("Loading Text", s.loading.transform);
		s.swipeHelp = Obj ("Swipe Help", canvas, false);
		s.upHelp = Obj ("Swipe Up Help", canvas, false);
		s.downHelp = Obj ("Swipe Down Help", canvas, false);

		// The car object is already active, so PlayerSound and the scripts below wake as soon as
		// AddComponent attaches them, before any of the fields set after that line.
		s.sound = s.car.AddComponent<PlayerSound> ();
		s.sound.engineSound = "event:/Engine";
		var gmObject = Obj ("GM");
		gmObject.AddComponent<AudioSource> ();
		// Blanks runs after AddComponent has already woken GM, so GM's Awake and OnEnable see its
		// asset fields still null.
		s.gm = Blanks (gmObject.AddComponent<GM> ());
		s.gm.currentLevel = 1;
		s.gm.menuScene = "3. Main Menu";
		s.gm.currentScene = "Level 1";
		s.gm.nextScene = "Level 2";
		s.gm.PlayScreenObjects = play;
		s.gm.PauseScreenObjects = s.pause;
		s.gm.LevelCompleteObjects = s.complete;
		s.gm.LevelFailedObjects = s.failed;
		s.gm.LoadingText = s.loadingText;
		s.gm.LoadingObjects = s.loading;
		s.gm.SpeedText = s.speedText.gameObject;
		s.gm.fMode = s.sound;

		s.tutorial = Obj ("Tutorial").AddComponent<TutorialManager> ();
		// The tutorial woke on AddComponent; disabling it now sends OnDisable.
		s.tutorial.enabled = false;
		s.tutorial.swipeHelp = s.swipeHelp;
		s.tutorial.upHelp = s.upHelp;
		s.tutorial.downHelp = s.downHelp;

		// PlayerCar_AI wakes before Blanks and before all the assignments below it.
		s.player = Blanks (s.car.AddComponent<PlayerCar_AI> ());
		s.tutorial.playerCar = s.player;
		s.player.maxAllowHit = 5;
		s.player.playerCar = body.AddComponent<Renderer> ();
		s.player.Tutorial = s.tutorial;
		s.player.fuelTank = fuelTank.AddComponent<Image> ();
		s.player.fuelBar = s.fuelBar;
		s.player.healthImg = healthImg.AddComponent<Image> ();
		s.player.HealthBarImg = s.healthBar;
		s.player.BoostPlus1Obj = s.boostPlus1;
		s.player.MotionPlus1Obj = s.motionPlus1;
		s.player.boostText = s.boostText;
		s.player.slowMotionText = s.slowMotionText;
		s.player.CarSpeedText = s.speedText;
		s.player.GameManager = s.gm;
		// The boost effect starts inactive under the car, and the slow-motion effect starts
		// inactive under the canvas.
		s.player.boostObj = Obj ("Boost Effect", s.car.transform, false);
		s.player.slowMotionObj = Obj ("SlowMotion Effect", canvas, false);

		var line = Obj ("Lap Line");
		// Waypoint 10 is at angle 2π·10/600 ≈ 0.105 rad, so the line stands near (159.1, 0, 16.7);
		// its reach of 8 is wider than the 1.5 given to the car and the pickups.
		line.transform.position = s.path.GetChild (10).position;
		line.AddComponent<BoxCollider> ().reach = 8f;
		line.AddComponent<AudioSource> ();
		s.laps = Blanks (line.AddComponent<LapsManager> ());
		s.laps.totalLaps = 3;
		s.laps.lapText = s.lapText;
		s.laps.GameManager = s.gm;

		var pickUps = Obj ("PickUps").AddComponent<PickUpManager> ();
		pickUps.Cash = PickUp ("CashPickUp");
		pickUps.Fuel = PickUp ("FuelPickUp");
		pickUps.HealthPack = PickUp ("HealthPickUp");
		pickUps.Boost = PickUp ("BoostPickUp");
		pickUps.SlowMotion = PickUp ("MotionPickUp");
		pickUps.Revive = PickUp ("RevivePickUp");
		pickUps.CashPoints = new[] { 40, 80, 120, 200, 240, 280, 360, 400, 440, 520, 560 };
		pickUps.FuelPoints = new[] { 300 };
		pickUps.HealthPoints = new[] { 310 };
		pickUps.BoostPoints = new[] { 10 };
		pickUps.SlowMPoints = new[] { 460 };
		pickUps.RevivePoints = new[] { 500 };

		s.opponentCars = Obj ("OppnentCars");
		// The opponent group is built inactive, so the scripts attached to it do not wake yet.
		var group = Obj ("Opponents", s.opponentCars.transform, false);
		var groupMover = group.AddComponent<hoMove> ();
		groupMover.path = s.path;
		foreach (var name in new[] { "Opponent 1", "Opponent 2" }) {
			var opponent = Obj (name, group.transform);
			opponent.tag = "Opponent";
			opponent.AddComponent<BoxCollider> ().reach = 1.5f;
			opponent.AddComponent<Animation> ();
			opponent.AddComponent<AudioSource> ();
			opponent.AddComponent<OpponenetCrash> ();
			Obj ("OPShadow", opponent.transform);
		}
		s.opponents = group.AddComponent<OpponentCars_AI> ();
		s.opponents.myHomove = groupMover;
		// The TakePosition trigger placed below sits at waypoint 135, fifteen waypoints before
		// this value.
		s.opponents.startingPoint = 150;
		s.opponents.zeePosLeft = 8f;
		// Activating the group only now means OpponentCars_AI's Awake and OnEnable run after
		// myHomove, startingPoint and zeePosLeft are set; the group's hoMove and each opponent's
		// OpponenetCrash wake here as well.
		group.SetActive (true);
		var takePosition = Obj ("TakePosition", s.opponentCars.transform);
		// Waypoint 135 is at angle ≈ 1.414 rad (81°), giving a position of about (25.0, 0, 158.0).
		takePosition.transform.position = s.path.GetChild (135).position;
		takePosition.AddComponent<BoxCollider> ().reach = 8f;
		takePosition.AddComponent<TakePosition> ();
		return s;
	}

	// One frame; then, as the engine's Animator would, the car goes to the lane of its "CarLine" value.
	public void Frame (float seconds) {
		Engine.Frame (seconds);
		car.transform.localPosition = new Vector3 (carAnimator.GetInteger ("CarLine") * LaneWidth, 0f, 0f);
	}
}
