/*
 * Controls a level's play, pause, complete and failed panels. Each Show method activates one
 * panel, hides the others and sets the Play_Screen and Pause_Screen flags that Update's Escape
 * handling reads. Pausing sets Time.timeScale to 0 and mutes audio, and returning to play restores
 * both, with volume taken from the saved SOUND setting. Complete and failed each do nothing while
 * the other's panel is active, so whichever outcome comes first stays. Reloading or advancing goes
 * through LoadLevelAsyn, and Update writes its progress to LoadingText.
 */
using UnityEngine;
using UnityEngine.UI;

/***************************calss GM : MonoBehavior************************/
public class GM : MonoBehaviour {
	/// <summary>
	/// Read by ShowLevelCompleteObjects; only values 1 to 4 write a next-level key.
	/// </summary>
	public int currentLevel;
	public string menuScene;
	public string currentScene;
	public string nextScene;
	public GameObject PlayScreenObjects  ;
	public GameObject PauseScreenObjects  ;
	public GameObject LevelCompleteObjects  ;
	public GameObject LevelFailedObjects  ;

	[HideInInspector]
	public bool Play_Screen;
	[HideInInspector]
	public bool Pause_Screen;
	bool In_App_Screen;
	AsyncOperation loading_obj;		

	public Text LoadingText;
	public GameObject LoadingObjects;

	public GameObject SpeedText;

	public AudioSource source;
	public AudioClip btnClick;

	/// <summary>
	/// Gets PlayEvent when play starts or resumes, and PauseEvent on pause, complete and failed.
	/// </summary>
	public PlayerSound fMode;
	// Use this for initialization
	void Start () {

		Time.timeScale = 1f;
		ShowPlayScreenObjects ();
		SpeedText.SetActive (true);
		source = GetComponent<AudioSource> ();
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {

			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		ShowPlayScreenObjects ();

		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// On the complete or failed panels both flags are false, so Escape does nothing there.
			if (Play_Screen) {
				ShowPauseScreenObjects ();

			} else if (Pause_Screen) {
				ShowPlayScreenObjects ();
			}
		}

		if (loading_obj != null) {
			if (!loading_obj.isDone) {
				// Progress is truncated to a whole percent; for example, 0.729 is shown as 72%.
				float Progress = (int)(loading_obj.progress*100);
				LoadingText.text = "" + Progress + "%";
			} else {
				loading_obj = null;
			}
		}
	}
	/***************************Method ShowPlayScreenObjects()************************/
	public void ShowPlayScreenObjects () {
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
			
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		AdsManager.Instance.HideBanner();
		fMode.PlayEvent ();
		Time.timeScale = 1f;
		SpeedText.SetActive (true);
		Play_Screen = true;
		Pause_Screen = false;
		In_App_Screen = false;
		PlayScreenObjects.SetActive (true);
		PauseScreenObjects.SetActive (false);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
	}
	/***************************Method ShowPauseScreenObjects()************************/
	public void ShowPauseScreenObjects () {
		AudioListener.volume = 0;
		Play_Screen = false;
		Pause_Screen = true;
		PlayScreenObjects.SetActive (false);
		PauseScreenObjects.SetActive (true);
		LevelCompleteObjects.SetActive (false);
		LevelFailedObjects.SetActive (false);
		// With timeScale at 0, scaled time stops, so Time.deltaTime is 0 and pending Invoke calls
		// wait until ShowPlayScreenObjects sets it back to 1.
		Time.timeScale = 0f;
		fMode.PauseEvent ();

		AdsManager.Instance.ShowBannerAtBottom ();
		AdsManager.Instance.ShowUnityAdd ();
	


	}
	/***************************Method ShowLevelCompleteObjects()************************/
	public void ShowLevelCompleteObjects () {
		if(!LevelFailedObjects.activeInHierarchy)
		{

			AudioListener.volume = 0;
			fMode.PauseEvent ();
			Play_Screen = false;
			Pause_Screen = false;
			In_App_Screen = false;
			PlayScreenObjects.SetActive (false);
			PauseScreenObjects.SetActive (false);
			LevelCompleteObjects.SetActive (true);
			LevelFailedObjects.SetActive (false);
			// Example: finishing level 2 writes 1 to IS_LEVEL3_LOCKED; level 5 or any other value
			// writes no level key.
			if (currentLevel == 1) {
				PlayerPrefs.SetInt ("IS_LEVEL2_LOCKED", 1);
			} else if (currentLevel == 2) {

				PlayerPrefs.SetInt ("IS_LEVEL3_LOCKED", 1);
			} else if (currentLevel == 3) {

				PlayerPrefs.SetInt ("IS_LEVEL4_LOCKED", 1);
			} else if (currentLevel == 4) {
				
				PlayerPrefs.SetInt ("IS_LEVEL5_LOCKED", 1);
			}
			// Each completion adds one to both saved pick-up counts.
			PlayerPrefs.SetInt ("Boost_PickUNum", PlayerPrefs.GetInt ("Boost_PickUNum", 0) + 1);
			PlayerPrefs.SetInt ("Slow_PickUpNum", PlayerPrefs.GetInt ("Slow_PickUpNum", 0) + 1);

			AdsManager.Instance.ShowBannerAtBottom ();
			AdsManager.Instance.ShowInterstitial ();

	
		}


	}
	/***************************Method ShowLevelFailedObjects()************************/
	public void ShowLevelFailedObjects () {
		if(!LevelCompleteObjects.activeInHierarchy)
		{
	
			// Unlike the complete panel, which mutes, the failed panel applies the saved sound
			// setting.
			if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
				
				AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;
			}
			fMode.PauseEvent ();
			Play_Screen = false;
			Pause_Screen = false;
			PlayScreenObjects.SetActive (false);
			PauseScreenObjects.SetActive (false);
			LevelCompleteObjects.SetActive (false);
			LevelFailedObjects.SetActive (true);
			AdsManager.Instance.ShowBannerAtBottom ();
			AdsManager.Instance.ShowHeyzappadd ();

	}

}
	/***************************Method LoadLevelAsyn()************************/
	public void LoadLevelAsyn (string name) {
		// The loading overlay appears as loading starts; Update then fills its text until the
		// operation is done.
		loading_obj = Application.LoadLevelAsync (name);
		LoadingObjects.SetActive (true);
	}
	/***************************Method OnCurrentScene()************************/
	public void OnCurrentScene () {
		LoadLevelAsyn (currentScene);
	}
	/***************************Method OnNextScene()************************/
	public void OnNextScene () {
		LoadLevelAsyn (nextScene);
	}
	/***************************Method OnMainMenuScene()************************/
	public void OnMainMenuScene () {
		// Loads the menu synchronously, without showing the loading overlay.
		Application.LoadLevel (menuScene);
	}

	/***************************Method OnButtonClick()************************/
	public void OnButtonClick () {
		source.PlayOneShot (btnClick);
	}

}
