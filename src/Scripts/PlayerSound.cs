/*
 * Creates and starts an FMOD engine event in Start, sets its volume to 1 or 0 from PlayerPrefs
 * "SOUND", and each LateUpdate maps the hoMove speed onto the event's Rpm and Load parameters.
 * PauseEvent mutes it, PlayEvent reapplies the sound setting, and OnDestroy stops and releases the
 * instance.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour {
	
	[FMODUnity.EventRefAttribute]
	public string engineSound;
	
	FMOD.Studio.EventInstance playerEvt;
	
	FMOD.Studio.ParameterInstance RpmParam;
	FMOD.Studio.ParameterInstance LoadParam;
	
	public hoMove hm;
	
	
	// Use this for initialization
	void Start ()
	{
		hm = GameObject.Find ("GrandParent").GetComponent<hoMove> ();
		
		playerEvt = FMODUnity.RuntimeManager.CreateInstance (engineSound);
		playerEvt.getParameter ("Rpm", out RpmParam);
		playerEvt.getParameter ("Load", out LoadParam);
		
		
		playerEvt.start();
		
		if(PlayerPrefs.GetInt("SOUND",0) == 1) {
			playerEvt.setVolume(1f);
		}
		else {
			playerEvt.setVolume(0f);
		}
	}
	
	void LateUpdate () {
		// Linear in speed: at 0, Rpm is 1000 and Load -2000; at 120, Rpm is 11000 and Load 0.
		RpmParam.setValue (1000+ 10000 * hm.speed / 120);
		LoadParam.setValue (-2000+ 2000 * hm.speed / 120);
	}
	
	public void PauseEvent()
	{
		playerEvt.setVolume(0f);
	}
	
	public void PlayEvent()
	{
		if(PlayerPrefs.GetInt("SOUND",0) == 1) {
			playerEvt.setVolume(1f);
		}
		else {
			playerEvt.setVolume(0f);
		}
	}

	void OnDestroy ()
	{
		playerEvt.stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
		playerEvt.release ();
	}
}
