/*
 * Drains the fill of the UI Image on this object at 0.05 per second, emptying a full bar in 20
 * seconds. Once empty, it records FUEL_ENDED = 1, sets the failure reason if none is stored, and
 * shows the level-failed screen 3 seconds later. Setting REFILL adds 0.1 for one frame instead.
 */
using UnityEngine;

public class PlayerFuel : MonoBehaviour {
	
	private float FuelConsumptionSpeed = 0.05f;
	
	RectTransform FuelBarImg;
	bool Once;
	
	public bool REFILL;
	
	public GameObject ReviveObjects;
	public GameObject AllSkidSounds;
	public GameObject ReviveInAppDialog;
	public GM GameManager;
	
	// Use this for initialization
	void Start () {
		// Cleared each time the scene starts.
		PlayerPrefs.SetInt ("FUEL_ENDED", 0);
	}
	
	void Update () {
		if (!REFILL) {
			if (gameObject.GetComponent<UnityEngine.UI.Image> ().fillAmount >= 0.000001f) {
				gameObject.GetComponent<UnityEngine.UI.Image> ().fillAmount -= FuelConsumptionSpeed * Time.deltaTime;
			} 
			
			else if (!Once) {
				Once = true;
				Invoke ("ShowLevelFailBox", 3f);
				PlayerPrefs.SetInt ("FUEL_ENDED", 1);
				// An earlier stored reason takes precedence over "Fuel Ended".
				if(PlayerPrefs.GetString("LEVEL_FAILED_REASON","No Reason") == "No Reason") {
					PlayerPrefs.SetString("LEVEL_FAILED_REASON", "Fuel Ended");
				}
			}
		}
		
		else{
			// REFILL is consumed in one frame, and draining is skipped that frame.
			REFILL = false;
			if (gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount <= 0.9f) {
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount += 0.1f;
			} else if (gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount <= 1f && gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount > 0.9f) {
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
			}
		}
	}

	void ShowLevelFailBox () {
		GameManager.ShowLevelFailedObjects ();
	}
}
