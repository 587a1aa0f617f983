/*
 * Walks the first race's tutorial through the saved Tutorial value: while it is 0 and
 * PlayerCar_AI.conditionalBreak is off, Update shows the swipe hint and clears horTouch;
 * ShowUpHelp, MovingUp and FinishTutorial then swap the hints and save 2, 3 and 4 in that order.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public PlayerCar_AI playerCar;
	public GameObject swipeHelp;
	public GameObject upHelp;
	public GameObject downHelp;

	// The first race teaches one move at a time, once the start is over.
	void Update () {
		if (PlayerPrefs.GetInt ("Tutorial", 0) == 0 && !PlayerCar_AI.conditionalBreak && !swipeHelp.activeSelf) {
			swipeHelp.SetActive (true);
			PlayerCar_AI.horTouch = false;
		}
	}

	public void ShowUpHelp () {
		swipeHelp.SetActive (false);
		upHelp.SetActive (true);
		PlayerPrefs.SetInt ("Tutorial", 2);
		playerCar.touchLockUp = false;
	}

	public void MovingUp () {
		upHelp.SetActive (false);
		downHelp.SetActive (true);
		PlayerPrefs.SetInt ("Tutorial", 3);
	}

	public void FinishTutorial () {
		downHelp.SetActive (false);
		PlayerPrefs.SetInt ("Tutorial", 4);
		enabled = false;
	}
}
