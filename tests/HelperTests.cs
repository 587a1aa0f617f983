/*
 * Each test calls Engine.Reset for an empty scene and empty PlayerPrefs, sets up one small script
 * with Scene's helpers, runs frames and checks the positions, counts, texts, shaders and sounds it
 * leaves. Several checks lean on the engine classes shown: hoMove's waypoint walk, FMOD handles
 * that share one event, Engine.Load dropping root objects not marked keep, and
 * AudioSource.isPlaying ending after a clip's length.
 */
using System.Linq;
using FMOD.Studio;
using UnityEngine;
using Xunit;

// The small scripts that scenes use beside the race and the menus.
public class HelperTests
{
	static int Count (string name) => Engine.scene.Count (o => o.name == name);

	[Fact]
	public void SpeedClimbsToMaxAndDropsInsideABrakeZone ()
	{
		Engine.Reset ();
		var path = Scene.Obj ("Path", true).transform;
		// Sixty waypoints 10 units apart on z make a straight 590-unit path for hoMove to walk.
		for (int i = 0; i < 60; i++) Scene.Obj ("Point", true).transform.parent = path;
		for (int i = 0; i < 60; i++) path.GetChild (i).localPosition = new Vector3 (0f, 0f, 10f * i);
		var car = Scene.Add<hoMove> ("Car");
		car.path = path;
		var speed = Scene.Script<PlayerCarSpeedManager> ();
		speed.playerCar = car;
		speed.speedIncrement = 5f;
		// The loop below stops at waypoint 32, between A's 30 and 40; the other pairs sit at 100,
		// past the last of the 60 waypoints.
		speed.speedBreakPointA = new[] { 30, 40 };
		speed.speedBreakPointB = speed.speedBreakPointC = speed.speedBreakPointD = speed.speedBreakPointE = new[] { 100, 100 };
		Scene.Run (1f);
		Assert.Equal (100f, car.speed);
		Assert.Equal ("100 Mph", speed.CarSpeedText.text);
		while (car.currentPoint < 32) Engine.Frame (0.02f);
		Assert.True (car.speed < 100f);
	}

	[Fact]
	public void FmodeTestFollowsTheSpeedAndStopsAfterFiveSeconds ()
	{
		Engine.Reset ();
		var car = Scene.Add<hoMove> ("Car");
		// Disabled, hoMove never moves the car, but FmodeTest still reads its speed of 60.
		car.enabled = false;
		car.speed = 60f;
		var test = car.gameObject.AddComponent<FmodeTest> ();
		test.hm = car;
		Scene.Run (1f);
		// EventInstance is a struct, but every copy of it points to the same event object, so this
		// copy shows the changes made later.
		var evt = (EventInstance)Scene.Field (test, "CarEvn");
		evt.getParameter ("Rpm", out var rpm);
		rpm.getValue (out float value);
		Assert.Equal (11000f, value);
		evt.getPlaybackState (out var state);
		Assert.Equal (PLAYBACK_STATE.PLAYING, state);
		// One second plus 4.1 takes the clock to 5.1 s, past the five seconds.
		Scene.Run (4.1f);
		evt.getPlaybackState (out state);
		Assert.Equal (PLAYBACK_STATE.STOPPED, state);
	}

	[Fact]
	public void DoNotDestroyMeKeepsOneCopyThroughTheMenusOnly ()
	{
		Engine.Reset ();
		Application.LoadLevel ("3. Main Menu");
		Scene.Add<DoNotDestroyMe> ("Music");
		Engine.Frame (0.02f);
		Application.LoadLevel ("5. HiluxShop");
		Scene.Add<DoNotDestroyMe> ("Music");
		Engine.Frame (0.02f);
		// Engine.Load drops root objects not marked keep, so a copy outlives the shop load; with
		// the shop's own copy added, only one Music object is left.
		Assert.Equal (1, Count ("Music"));
		Application.LoadLevel ("Level 1");
		Engine.Frame (0.02f);
		Assert.Equal (0, Count ("Music"));
	}

	[Fact]
	public void EnemiesSpawnAtTheSpawnPointsEverySpawnTimeAndDustIsLeftEachFrame ()
	{
		Engine.Reset ();
		var enemies = Scene.Add<EnemyManager> ();
		// The prefabs are plain objects; their copies are counted under names ending in (Clone).
		enemies.enemy = Scene.Obj ("Enemy");
		enemies.spawnPoints = new[] { Scene.Obj ("Spawn", true).transform };
		enemies.spawnPoints[0].position = new Vector3 (3f, 0f, 4f);
		enemies.spawnTime = 1f;
		var dust = Scene.Add<DustEffect> ("Car");
		dust.dust = Scene.Obj ("Dust");
		dust.transform.position = new Vector3 (1f, 0f, 0f);
		for (int i = 0; i < 3; i++) Engine.Frame (0.02f);
		Assert.Equal (3, Count ("Dust(Clone)"));
		Assert.Equal (new Vector3 (1f, 0f, 0f), GameObject.Find ("Dust(Clone)").transform.position);
		Scene.Run (2f);
		Assert.Equal (2, Count ("Enemy(Clone)"));
		Assert.Equal (new Vector3 (3f, 0f, 4f), GameObject.Find ("Enemy(Clone)").transform.position);
	}

	[Fact]
	public void SetCarLineMovesEachCarToItsLaneAndMarksIt ()
	{
		Engine.Reset ();
		var cars = new[] { -5f, 0f, 5f }.Select (x => {
			var car = Scene.Add<SetCarLine> ("Car");
			car.setLinePos = x;
			car.transform.localPosition = new Vector3 (1f, 0f, 2f);
			return car;
		}).ToArray ();
		Engine.Frame (0.02f);
		// Each car starts at x 1 and its lane value is added: -5, 0 and 5 give -4, 1 and 6.
		Assert.Equal (new[] { -4f, 1f, 6f }, cars.Select (c => c.transform.localPosition.x));
		Assert.True (cars[0].carInLeftLine && cars[1].carInMidLine && cars[2].carInRightLine);
		Assert.False (cars[0].carInMidLine || cars[1].carInRightLine || cars[2].carInLeftLine);
	}

	[Fact]
	public void TheShadowFollowsTheCarAndTheMarkerSwingsBetweenItsBounds ()
	{
		Engine.Reset ();
		var car = Scene.Obj ("Car", true);
		var shadow = Scene.Add<GetPlayerCarTransform> ("Shadow");
		shadow.CarLAnePlayer = car;
		shadow.transform.localPosition = new Vector3 (0f, 3f, 0f);
		car.transform.localPosition = new Vector3 (2f, 0f, 7f);
		var marker = Scene.Add<LerpFunc> ("Marker");
		Engine.Frame (0.02f);
		// Only x and z come from the car; the shadow keeps its own y of 3, giving (2, 3, 7).
		Assert.Equal (new Vector3 (2f, 3f, 7f), shadow.transform.localPosition);
		// 250 frames of 0.02 s cover 5 s, enough for the marker to reach both ends of its swing,
		// near -1 and 1.
		var xs = Enumerable.Range (0, 250).Select (i => { Engine.Frame (0.02f); return marker.transform.position.x; }).ToList ();
		Assert.InRange (xs.Min (), -1f, -0.95f);
		Assert.InRange (xs.Max (), 0.95f, 1f);
	}

	[Fact]
	public void TyresTurnWhileTheClipRuns ()
	{
		Engine.Reset ();
		var tyre = Scene.Add<CarrtyreRot> ("Tyre");
		tyre.anim = tyre.gameObject.AddComponent<Animation> ();
		tyre.anim.clip = new AnimationClip { length = 1.8f };
		tyre.RotationSpeedX = 10f;
		Scene.Run (0.5f);
		Assert.NotEqual (Quaternion.identity, tyre.transform.localRotation);
		Scene.Run (0.6f);
		var turned = tyre.transform.localRotation;
		Scene.Run (1f);
		Assert.Equal (turned, tyre.transform.localRotation);
	}

	[Fact]
	public void TheShaderSwapsOnA ()
	{
		Engine.Reset ();
		var body = Scene.Add<Renderer> ("Body");
		body.material = new Material ();
		body.gameObject.AddComponent<ChangeMyShader> ();
		Engine.Frame (0.02f);
		// Input keeps a pressed key down for one frame only, so the two presses switch the shader
		// twice, not once.
		Scene.Key (KeyCode.A);
		// Shader.Find hands back the same object for the same name, so Assert.Same can compare the
		// shaders.
		Assert.Same (Shader.Find ("Particles/Additive (Soft)"), body.material.shader);
		Scene.Key (KeyCode.A);
		Assert.Same (Shader.Find ("Mobile/Diffuse"), body.material.shader);
	}

	[Fact]
	public void TheShopCarSoundPlaysOnlyWithSoundOn ()
	{
		Engine.Reset ();
		var sound = Scene.Script<ShopCarSoundManager> ();
		// SOUND is unset and reads as 0, so nothing plays.
		Engine.Frame (0.02f);
		Assert.Empty (Engine.sounds);
		PlayerPrefs.SetInt ("SOUND", 1);
		sound.ShopCarSound.length = 1f;
		// With the clip 1 s long, isPlaying stays true until 1 s after the first play; 0.9 s gives
		// one play, and 0.2 s more passes that end and gives a second.
		Scene.Run (0.9f);
		Assert.Equal (new[] { sound.ShopCarSound }, Engine.sounds);
		Scene.Run (0.2f);
		Assert.Equal (2, Engine.sounds.Count);
	}
}
