using UnityEngine;
using StartApp;


public class StartAppBackPlugin : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)){
			// The app quits only when the ad plugin does not take the back press.
			if (!StartAppWrapper.onBackPressed(gameObject.name)) {
				this.exit();
			}
		}
	}
	
	void exit() {
		Application.Quit();
	}
}
