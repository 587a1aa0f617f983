// Stand-in for FMOD Studio, the game's audio engine (namespaces FMOD, FMOD.Studio and FMODUnity): events and
// their parameters keep the values set on them; nothing is heard. Handles are structs, as FMOD's are: a call
// on one never created, or released, returns an error and does not throw.
using System;
using System.Collections.Generic;

namespace FMOD
{
	public enum RESULT { OK, ERR_INVALID_HANDLE }
}

namespace FMOD.Studio
{
	public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

	public enum PLAYBACK_STATE { PLAYING, STOPPED }

	public struct EventInstance
	{
		internal class Event
		{
			public readonly Dictionary<string, float[]> parameters = new Dictionary<string, float[]> ();
			public float volume = 1f;
			public bool playing, released;
		}

		internal Event evt;

		public RESULT getParameter (string name, out ParameterInstance instance)
		{
			instance = default;
			if (!Valid) return RESULT.ERR_INVALID_HANDLE;
			// Any name makes a parameter here; FMOD gives an error for a name the event lacks.
			if (!evt.parameters.TryGetValue (name, out instance.value)) evt.parameters[name] = instance.value = new float[1];
			return RESULT.OK;
		}

		public RESULT start () => Set (e => e.playing = true);
		public RESULT stop (STOP_MODE mode) => Set (e => e.playing = false);
		public RESULT setVolume (float volume) => Set (e => e.volume = volume);
		// A released handle is no longer valid; a playing event keeps sounding.
		public RESULT release () => Set (e => e.released = true);

		public RESULT getVolume (out float volume)
		{
			volume = evt?.volume ?? 0f;
			return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}

		public RESULT getPlaybackState (out PLAYBACK_STATE state)
		{
			state = evt != null && evt.playing ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
			return Valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
		}

		bool Valid => evt != null && !evt.released;

		RESULT Set (Action<Event> change)
		{
			if (!Valid) return RESULT.ERR_INVALID_HANDLE;
			change (evt);
			return RESULT.OK;
		}
	}

	public struct ParameterInstance
	{
		internal float[] value;

		public RESULT setValue (float v)
		{
			if (value == null) return RESULT.ERR_INVALID_HANDLE;
			value[0] = v;
			return RESULT.OK;
		}

		public RESULT getValue (out float v)
		{
			v = value?[0] ?? 0f;
			return value == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}
	}
}

namespace FMODUnity
{
	public class EventRefAttribute : Attribute { }

	public static class RuntimeManager
	{
		public static FMOD.Studio.EventInstance CreateInstance (string path) => new FMOD.Studio.EventInstance { evt = new FMOD.Studio.EventInstance.Event () };
	}
}
