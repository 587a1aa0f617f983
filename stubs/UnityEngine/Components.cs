// Stand-in for the Unity engine's built-in components that the scripts use (audio, animation, rendering,
// colliders) and for UnityEngine.UI's Image and Text: they keep what is set on them; nothing is drawn or
// heard. The sounds played are listed in Engine.sounds. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public bool mute, loop, playOnAwake;
		public float volume = 1f;
		[NonSerialized] float playingUntil;

		// Playing until the last one-shot's clip has run its length.
		public bool isPlaying => Time.time < playingUntil;
		public void PlayOneShot (AudioClip clip) => PlayOneShot (clip, 1f);
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Engine.sounds.Add (clip);
			playingUntil = Math.Max (playingUntil, Time.time + clip.length);
		}
		/// <summary>
		/// Play does nothing here, so isPlaying stays false, unlike Unity, where the clip starts.
		/// </summary>
		public void Play () { }
		public void PlayDelayed (float delay) { }
		public void Pause () { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, int> integers = new Dictionary<string, int> ();
		public float speed = 1f;

		public void SetInteger (string name, int value) => integers[name] = value;
		public int GetInteger (string name) => integers.TryGetValue (name, out var v) ? v : 0;
		public void Stop () { }
		public void Rebind () { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		// The names played, in order, for the host to read.
		[NonSerialized] public readonly List<string> played = new List<string> ();

		public bool Play (string animation) { played.Add (animation); return true; }

		public AnimationState this[string name] => states.TryGetValue (name, out var s) ? s : states[name] = new AnimationState ();
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader> ();
		/// <summary>
		/// Any name gives a shader here; Unity's Find returns null for one it can't find.
		/// </summary>
		public static Shader Find (string name) => shaders.TryGetValue (name, out var s) ? s : shaders[name] = new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	// Colliders meet when their distance is at most the sum of their reaches.
	public class Collider : Component
	{
		bool isEnabled = true;
		public float reach = 1f;

		public bool enabled {
			get => isEnabled;
			set { isEnabled = value; if (!value) Engine.Part (gameObject); }
		}
	}

	public class BoxCollider : Collider { }

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0f, 1f); }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts name this namespace and call nothing in it.
	internal static class SceneManager { }
}
