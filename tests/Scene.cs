using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one global scene: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Scenes set up as the engine would hold them, and frames run on them.
static class Scene
{
	// A new device and the race scene of the example; the tutorial is done unless asked for.
	public static RaceScene Race (int tutorial = 4)
	{
		Engine.Reset ();
		// The engine sound starts at volume 1 only when sound is on.
		PlayerPrefs.SetInt ("SOUND", 1);
		PlayerPrefs.SetInt ("Tutorial", tutorial);
		return RaceScene.Build ();
	}

	public static T Add<T> (string name = "Script") where T : Component, new() => new GameObject (name).AddComponent<T> ();

	// A script with an AudioSource beside it, its blank fields filled: objects (inactive), texts, images and animators.
	public static T Script<T> (string name = "Script") where T : Component, new()
	{
		var go = new GameObject (name);
		go.AddComponent<AudioSource> ();
		var script = RaceScene.Blanks (go.AddComponent<T> ());
		// Only empty fields are filled. GameObjects are made inactive, and components are put on
		// new active objects, added through the generic AddComponent because the field type is
		// known only at run time.
		foreach (var f in typeof (T).GetFields ())
			if (f.GetValue (script) == null && f.FieldType == typeof (GameObject))
				f.SetValue (script, Obj (f.Name));
			else if (f.GetValue (script) == null && (f.FieldType == typeof (Text) || f.FieldType == typeof (Image) || f.FieldType == typeof (Animator)))
				f.SetValue (script, typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (Obj (f.Name, true), null));
		return script;
	}

	public static GameObject Obj (string name = "Shown", bool active = false) => RaceScene.Obj (name, null, active);

	/// <summary>
	/// Private fields are read as well. A name that is not found throws.
	/// </summary>
	public static object Field (object script, string name) =>
		script.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue (script);

	// Frames of 0.02 s until the time has gone on by the given seconds.
	public static void Run (float seconds) => Run (seconds, Engine.Frame);

	public static void Run (this RaceScene race, float seconds) => Run (seconds, race.Frame);

	static void Run (float seconds, System.Action<float> frame)
	{
		// Stopping half a frame early keeps float drift from adding a frame: 0.1 s runs 5 frames,
		// not 6. A quit ends the loop.
		for (float end = Time.time + seconds - 0.01f; Time.time < end && !Engine.quit;) frame (0.02f);
	}

	public static void Key (KeyCode key, RaceScene race = null)
	{
		Engine.Press (key);
		if (race == null) Engine.Frame (0.02f); else race.Frame (0.02f);
	}

	// The car meets the object: it is put where the car is for a frame.
	public static void Meet (this RaceScene race, GameObject other)
	{
		// The frame after the move lets the car's collision see the object.
		other.transform.position = race.car.transform.position;
		race.Frame (0.02f);
	}

	/// <summary>
	/// Spawned pick-ups carry Unity's "(Clone)" name, and the first match is returned.
	/// </summary>
	public static GameObject PickUp (string tag) => GameObject.Find (tag + "(Clone)");
}
