/*
 * Counts laps as a Player-tagged object enters this trigger, updating the "current/total" text and
 * playing a sound that stays muted unless PlayerPrefs SOUND is 1. Each pass turns the trigger off
 * for five seconds. The last lap sets the static semiFinal flag. The pass after it calls the car's
 * LevelComBehaviuor, sets crossTheLine and shows the level-complete objects five seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class LapsManager : MonoBehaviour {

	public int totalLaps;
	int currentLap;
	public Text lapText;
	public GM GameManager;
	public PlayerCar_AI myCarSpeed;
	public AudioSource source;
	public AudioClip lapComplete;
	/// <summary>
	/// These are static, so Start resets both, since static values outlive a scene reload.
	/// </summary>
	public static  bool crossTheLine;
	public static  bool semiFinal;

	// Use this for initialization
	void Start ()
	{
		myCarSpeed = GameObject.Find("PlayerObjects/PlayerCars").GetComponent<PlayerCar_AI>();
		currentLap = 0;
		semiFinal = false;
		crossTheLine = false;
		source = GetComponent<AudioSource> ();
		GameManager.GetComponent<GM>();
		lapText.text = "" + currentLap + "/" + totalLaps;
	    if (PlayerPrefs.GetInt("SOUND", 0) == 1)
	    {
	        source.mute = false;
        }
	    else
	    {
	        source.mute = true;
	    }
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="Player")
		{
			this.gameObject.GetComponent<Collider>().enabled = false;
			Invoke("ActiveCollider",5f);
			source.PlayOneShot(lapComplete);
			currentLap++;

			// With totalLaps 3 the text runs 1/3 to 3/3, and the fourth pass finishes the race
			// while the text stays 3/3.
			if (currentLap <= totalLaps)
			{
				lapText.text = "" + currentLap + "/" + totalLaps;
			}

			if (currentLap==totalLaps)
			{
				semiFinal = true;
			}

			if (currentLap > totalLaps)
			{
				myCarSpeed.LevelComBehaviuor();
				crossTheLine = true;
				Invoke("levelComplete",5f);

			}
		}
		else return;
	}

	private void levelComplete()
	{
		GameManager.ShowLevelCompleteObjects();
	}

	void ActiveCollider()
	{
		this.gameObject.GetComponent<Collider>().enabled = true;
		
		
	}
}
