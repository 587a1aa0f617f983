// Stand-in for the Unity engine's services that the scripts call: Time, PlayerPrefs (kept in memory), Input
// (fed through Engine), Application (scene loads, quit, links), Screen and SleepTimeout. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		// The frame's length times timeScale.
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key) => GetInt (key, 0);
		public static int GetInt (string key, int defaultValue) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static string GetString (string key) => GetString (key, "");
		public static string GetString (string key, string defaultValue) => values.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt (string key, int value) => values[key] = value;
		public static void SetString (string key, string value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public enum KeyCode { A, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// A key pressed through Engine is down, held and released within the next frame.
	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		internal static Touch[] next = new Touch[0];

		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		/// <summary>
		/// True in the frame the key goes down here; Unity's GetKeyUp is true in the frame it is
		/// released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) => down.Contains (key);
		public static bool GetKey (KeyCode key) => down.Contains (key);

		internal static void Next ()
		{
			down = pressed;
			pressed = new HashSet<KeyCode> ();
			touches = next;
			next = new Touch[0];
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// The app's id, as the build's player settings give it; the host sets it.
		public static string bundleIdentifier { get; set; } = "";
		public static void LoadLevel (string name) => Engine.Load (name);
		public static AsyncOperation LoadLevelAsync (string name) => Engine.loading = new AsyncOperation (name);
		// Ends the frame loop, not the process.
		public static void Quit () => Engine.quit = true;
		// No browser here: prints the address.
		public static void OpenURL (string url) => Console.WriteLine ("Open " + url);
	}

	// Its progress rises a quarter a frame; then it is done and the level loads.
	public class AsyncOperation
	{
		readonly string level;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation (string level) => this.level = level;

		internal void Step ()
		{
			progress = Math.Min (1f, progress + 0.25f);
			if (progress < 1f) return;
			isDone = true;
			Engine.loading = null;
			Engine.Load (level);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
