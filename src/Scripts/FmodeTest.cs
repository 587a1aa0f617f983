/*
 * Plays an FMOD Studio event for five seconds and drives its Rpm parameter each frame from
 * hm.speed. StopEvent stops the event immediately and releases the instance.
 */
using UnityEngine;
using FMOD;
public class FmodeTest : MonoBehaviour {
	[FMODUnity.EventRef]
	public string myEvent;
	
	private FMOD.Studio.EventInstance CarEvn;
	private FMOD.Studio.ParameterInstance rpm;
	public hoMove hm;

	void Start ()
	{
		CarEvn = FMODUnity.RuntimeManager.CreateInstance(myEvent);
		CarEvn.getParameter( "Rpm", out rpm);
		
		
		CarEvn.start();
		Invoke("StopEvent" , 5.0f);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// Example: a speed of 30 gives 1000 + 10000*30/60 = 6000.
		rpm.setValue(1000.0f +(10000*hm.speed/60));
	}
	void StopEvent()
	{
		CarEvn.stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
		CarEvn.release ();
	}
}
