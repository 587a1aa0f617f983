/*
 * Animates earned cash flowing into the total. Start immediately saves CURRENT_CASH added to
 * TOTAL_CASH and zeroes CURRENT_CASH, keeping the old values only in local fields for display.
 * After 0.75 seconds StartECashAnimation switches on Update's per-frame transfer between the two
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

/***************************class CashStatsManager : MonoBehavior************************/
public class CashStatsManager : MonoBehaviour {

	public Text ECash , TCash;
	int CurrentCashValue;
	int TotalCashLocalValue;
	bool StartAnim;

	/***************************Method Startt************************/
	void Startt () {
	}
	/***************************Method Update************************/
	void Update () {
	
		ECash.text = "" + CurrentCashValue;
		TCash.text = "" + TotalCashLocalValue;

		/***************************if Condition************************/
		if (StartAnim) {
			// The step shrinks as the counter drops: 345 goes to 325, 305 and 285 in steps of 20,
			// then down to 45 in steps of 10, then to 0 in steps of 1, and the total gains 345 in
			// all.
			if (CurrentCashValue >= 300) {
				CurrentCashValue-=20;
				TotalCashLocalValue+=20;
			} else if (CurrentCashValue >= 50) {
				CurrentCashValue-=10;
				TotalCashLocalValue+=10;
			} else if (CurrentCashValue >= 1) {
				CurrentCashValue--;
				TotalCashLocalValue++;
			}
		}
	}

	/***************************Method Start************************/
	void Start () {
		StartAnim = false;
		CurrentCashValue = PlayerPrefs.GetInt ("CURRENT_CASH", 0);

		Invoke ("StartECashAnimation", 0.75f);
		TotalCashLocalValue = PlayerPrefs.GetInt ("TOTAL_CASH", 0);
		PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) + PlayerPrefs.GetInt ("CURRENT_CASH", 0));
		PlayerPrefs.SetInt ("CURRENT_CASH", 0);
	}
	/***************************Method StartECashAnimation************************/
	void StartECashAnimation()
	{
		StartAnim = true;
	}

}
