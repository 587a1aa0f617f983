// Stand-in for the Unity engine's frame loop, with the host surface that the example and the tests drive it
// through: run a frame, press keys, set touches, and read what only the engine sees. No physics engine:
// colliders that come within reach of each other get OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<(MonoBehaviour behaviour, string method, float due, float rate, int order)> invokes = new List<(MonoBehaviour, string, float, float, int)> ();
		static int invokeCount;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static AsyncOperation loading;

		public static IReadOnlyList<GameObject> scene => objects;
		public static bool quit { get; internal set; }
		public static readonly List<AudioClip> sounds = new List<AudioClip> ();

		// A new scene on a new device: no objects, no saved settings, time at 0.
		public static void Reset ()
		{
			objects.Clear ();
			invokes.Clear ();
			touching.Clear ();
			sounds.Clear ();
			loading = null;
			quit = false;
			PlayerPrefs.DeleteAll ();
			Application.loadedLevelName = "";
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = AudioListener.volume = 1f;
		}

		// The key is down for the next frame.
		public static void Press (KeyCode key) => Input.pressed.Add (key);

		// The touches of the next frame.
		public static void Touch (params Touch[] touches) => Input.next = touches;

		public static void Frame (float seconds)
		{
			if (quit) return;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.Next ();
			loading?.Step ();
			var live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in live.Where (b => !b.started && Runs (b))) {
				b.started = true;
				b.Send ("Start");
			}
			Triggers ();
			foreach (var b in live) if (b.started && Runs (b)) b.Send ("Update");
			RunInvokes ();
			foreach (var b in live) if (b.started && Runs (b)) b.Send ("LateUpdate");
		}

		static bool Runs (MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && !quit;

		internal static void Schedule (MonoBehaviour behaviour, string method, float delay, float rate)
		{
			invokes.Add ((behaviour, method, Time.time + delay, rate, invokeCount++));
		}

		// Invokes run on scaled time, also while their object is inactive.
		static void RunInvokes ()
		{
			while (true) {
				var due = invokes.Where (i => i.due <= Time.time).OrderBy (i => i.due).ThenBy (i => i.order).ToList ();
				if (due.Count == 0 || quit) return;
				var next = due[0];
				invokes.Remove (next);
				if (next.behaviour.gameObject.destroyed) continue;
				if (next.rate > 0f) invokes.Add ((next.behaviour, next.method, next.due + next.rate, next.rate, invokeCount++));
				next.behaviour.Send (next.method);
			}
		}

		static void Triggers ()
		{
			var colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			var entered = new List<(Collider, Collider)> ();
			foreach (var a in colliders)
				foreach (var b in colliders.Where (b => b.id > a.id))
					if (Vector3.Distance (a.transform.position, b.transform.position) <= a.reach + b.reach && now.Add ((a, b)) && !touching.Contains ((a, b)))
						entered.Add ((a, b));
			touching = now;
			// Only entering is reported here; Unity also sends OnTriggerStay and OnTriggerExit.
			foreach (var (a, b) in entered) {
				Tell (a.gameObject, b);
				Tell (b.gameObject, a);
			}
		}

		// Contacts end when an object is deactivated or its collider disabled.
		internal static void Part (GameObject go) => touching.RemoveWhere (p => p.Item1.gameObject == go || p.Item2.gameObject == go);

		static void Tell (GameObject go, Collider other)
		{
			foreach (var b in go.components.OfType<MonoBehaviour> ().ToList ()) b.Send ("OnTriggerEnter", other);
		}

		internal static void Remove (GameObject go)
		{
			foreach (var child in go.transform.children.ToList ()) Remove (child.gameObject);
			foreach (var b in go.components.OfType<MonoBehaviour> ().Where (b => b.awake).ToList ()) b.Send ("OnDestroy");
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove (go);
		}

		// Empties the scene but for the objects kept through loads; the scene's contents are not built here.
		internal static void Load (string level)
		{
			// The scene is emptied at once here; Unity's LoadLevel takes effect only at the end of
			// the frame.
			foreach (var go in objects.Where (o => o.transform.parent == null && !o.keep).ToList ()) Remove (go);
			Application.loadedLevelName = level;
		}
	}
}
