/*
 * Drives the main menu. Start applies the saved SOUND setting to the sound button sprite and
 * AudioListener, shows the main panel and schedules a facebook button animation that then repeats
 * every five seconds. Escape moves from the main panel to the quit panel, requesting ads on the
 * way, and back again. SoundButtonManager toggles and saves the sound setting, and the other
 * handlers load the next scene, quit, share or open web pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


/***************************class GM_Main_Menu : MonoBehavior************************/
public class GM_Main_Menu : MonoBehaviour {
	public string nextScene;
	public Image SoundButtonn   ;
	public Sprite SoundOnImage   ;
	public Sprite SoundOffImage    ;
	public GameObject MainObj  ;
	public GameObject QuitObj ;

	AsyncOperation loading_obj;		
	/// <summary>
	/// Mirrors the SOUND key; set in Start and flipped by SoundButtonManager.
	/// </summary>
	bool IS_SOUND_ON = true;
	public Text LoadingText;
	public GameObject LoadingObjects;

	public GameObject Daily;
	public GameObject DailyDealBtn;
	public static bool FIRSTTIME = true;

	/// <summary>
	/// Placement passed to Advertisement.Show when Escape is pressed on the main panel.
	/// </summary>
	private string zoneId = "rewardedVideoZone";
	public GameObject facebookbtn;

	public AudioSource source;
	public AudioClip buttonClick;


	// Use this for initialization
	public void Start () {
		source = gameObject.GetComponent<AudioSource> ();
	
		Time.timeScale = 1f;

		// SOUND defaults to 0, so a first run starts muted; a stored value other than 0 or 1
		// matches neither branch and leaves IS_SOUND_ON true with the sprite and volume unchanged.
		if (PlayerPrefs.GetInt ("SOUND", 0) == 0) {
		
			IS_SOUND_ON = false;
			SoundButtonn.sprite = SoundOffImage;
			PlayerPrefs.SetInt ("SOUND", 0);
			AudioListener.volume = 0;
		} else 	if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {
			IS_SOUND_ON = true;
			SoundButtonn.sprite = SoundOnImage;
			PlayerPrefs.SetInt ("SOUND", 1);
			AudioListener.volume = 1;
		}
		ShowMainObjects ();
		LoadingObjects.SetActive (false);
		// callfbvib reschedules itself, so this starts a five-second cycle that lasts as long as
		// this component.
		Invoke ("callfbvib" , 5.0f);
	}
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (MainObj.activeInHierarchy) {
				// The rewarded ad is shown only when ready, but the quit panel opens either way.
				if (Advertisement.IsReady ()) {
					ShowOptions options = new ShowOptions ();
					options.resultCallback = HandleShowResult;
					Advertisement.Show (zoneId, options); 
				}

				ShowQuitObjects ();
			} else if (QuitObj.activeInHierarchy) {
				
				ShowMainObjects ();
			}
		}
		if (loading_obj != null) {
			if (!loading_obj.isDone) {
				// Unlike GM's loader, this writes the bare number with no percent sign.
				LoadingText.text = "" + (int)(loading_obj.progress*100);
			} else {
				loading_obj = null;
			}
		}
	}

	public void OnButtonClick()
	{
		source.PlayOneShot (buttonClick  , 1f);
	}

	public void FaceBookBtn()
	{
		Application.OpenURL ("https://www.facebook.com/TorvevexGames/");
	}
	public void shareBT(){
		// The shared store link is built from the app's bundle identifier.
		SocialNetworks.ShareURL ("Thumb Car Race", "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}
	public void moreBT(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	public void callfbvib(){
		facebookbtn.GetComponent<Animation>().Play("facebookVib");
		Invoke("callfbvib",5.0f);
	}
	/***************************Method ShowMainObjects()************************/
	public void ShowMainObjects () {
		MainObj.SetActive (true);
		QuitObj.SetActive (false);
	}
	/***************************Method ShowQuitObjects()************************/
	public void ShowQuitObjects () {
		AdsManager.Instance.ShowUnityAdd ();
		MainObj.SetActive (false);
		QuitObj.SetActive (true);
	}
	/***************************Method QuitGame()************************/
	public void QuitGame () {
		Application.Quit ();
	}
	/***************************Method OnStartButton()************************/
	public void OnStartButton () {

		Application.LoadLevel (nextScene);



	}
	/***************************Method SoundButtonManager()************************/
	public void SoundButtonManager () {
		// Flips the flag, sprite, saved SOUND value and listener volume together so they stay in
		// agreement.
		if (!IS_SOUND_ON) {
			IS_SOUND_ON = true;
			AudioListener.volume = 1;
			SoundButtonn.sprite = SoundOnImage;
			PlayerPrefs.SetInt ("SOUND", 1);
		} else if (IS_SOUND_ON) {
			IS_SOUND_ON = false;
			SoundButtonn.sprite = SoundOffImage;
			PlayerPrefs.SetInt ("SOUND", 0);
			AudioListener.volume = 0;
		}
	}

	/// <summary>
	/// Every ShowResult case breaks without taking any action.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
