/*
 * Runs a car selection screen. Each colour handler saves the chosen colour in PlayerPrefs, sets
 * the preview animation and body material, and leaves only that car's status object active. It
 * also hides the other cars' lock icons and enables the Next button only when the car's stored
 * lock value is 1. OnPurchaseButtonPressed works out which car is selected from the active status
 * object, charges TOTAL_CASH and stores that car's lock value as 1. Update redraws the cash label
 * every frame from TOTAL_CASH, so a purchase shows on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

/***************************calss CarShop : MonoBehavior************************/
public class CarShop : MonoBehaviour {
	/// <summary>
	/// Scene names passed to Application.LoadLevel by OnNextBtn and OnBackBtn; Escape in Update
	/// also loads previousScene.
	/// </summary>
	public string nextScene;
	public string previousScene;
	public Text CashTExt;
	/// <summary>
	/// Shown only when a purchase fails for lack of cash; hidden in Start, after a successful
	/// purchase and when purple is chosen.
	/// </summary>
	public GameObject InsuffCashImg;
	public GameObject NextBtn;

	public GameObject PurchaseButton;

	/// <summary>
	/// Each colour handler swaps the material on this object's Renderer, whether or not the car is
	/// owned.
	/// </summary>
	public GameObject playerBody;
	/// <summary>
	/// Each colour handler leaves exactly one of these six status objects active, and
	/// OnPurchaseButtonPressed relies on that to know which car is being bought.
	/// </summary>
	public GameObject blueStatus;
	public GameObject greenStatus;
	public GameObject orangeStatus;
	public GameObject redStatus;
	public GameObject purpleStatus;
	public GameObject pinkStatus;

	/// <summary>
	/// There are five lock icons and no purple one, because OnPurchaseButtonPressed has no purple
	/// branch and OnPurpleCar never checks a lock.
	/// </summary>
	public GameObject blueLock;
	public GameObject greenLock;
	public GameObject orangeLock;
	public GameObject redLock;
	public GameObject pinkLock;

	public Material blue,green,orange,red,purple,pink;
	/// <summary>
	/// Its integer parameter TextureAnim picks the preview: purple 0, green 1, orange 2, red 3,
	/// blue 4, pink 5.
	/// </summary>
	public Animator textureAnim;

	public AudioSource source;
	public AudioClip btnClick;

	// Use this for initialization
	void Start () {

		source = GetComponent<AudioSource>();
		// Plays the clip already assigned to the AudioSource after a 0.3 second delay; button
		// clicks use PlayOneShot separately.
		source.PlayDelayed (0.3f);

		// Resets the stored PLAYER_CAR to 1 each time the shop opens; a successful purchase
		// overwrites it.
		PlayerPrefs.SetInt("PLAYER_CAR",1);
		InsuffCashImg.SetActive(false);
		// Selecting red here gives a default choice, so the status objects and lock icons are
		// consistent before the first button press.
		OnRedCar();
		
		NextBtn.SetActive (true);
		textureAnim.speed= 10;


		PlayerPrefs.SetInt ("Red_Lock", 1);
		PlayerPrefs.SetInt ("Green_Lock", 1);
		PlayerPrefs.SetInt ("pink_Lock", 1);
		PlayerPrefs.SetInt ("Orange_Lock", 1);
		PlayerPrefs.SetInt ("Blue_Lock", 1);


		// SOUND defaults to 0, so with no saved setting the listener is muted.
		if (PlayerPrefs.GetInt ("SOUND", 0) == 1) {

			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		AdsManager.Instance.ShowInterstitial ();
	}

	/***************************Method Update************************/
	void Update () {

		// GetKey, unlike GetKeyDown, is true on every frame the key is held.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (previousScene);
		}

		// With no saved TOTAL_CASH the label shows 0.
		CashTExt.text=""+PlayerPrefs.GetInt("TOTAL_CASH" , 0);
	}
	/***************************Method OnBlueCar()************************/
	public void OnBlueCar()
	{
		// Player_Car is a string key distinct from the integer PLAYER_CAR key, since PlayerPrefs
		// keys are case-sensitive.
		PlayerPrefs.SetString ("Player_Car", "Blue");
		textureAnim.SetInteger ("TextureAnim",4);
		// A stored 1 means owned, so Next is enabled; a stored 0, the default, shows the lock and
		// disables Next; any other stored value matches neither branch and leaves the lock and
		// buttons as they were.
		if (PlayerPrefs.GetInt ("Blue_Lock", 0) == 1) {
			playerBody.GetComponent<Renderer>().material = blue;
			blueLock.SetActive(false);
			NextBtn.SetActive(true);
			PurchaseButton.SetActive(false);
		} else if (PlayerPrefs.GetInt ("Blue_Lock", 0) == 0) {
			playerBody.GetComponent<Renderer> ().material = blue;
			blueLock.SetActive (true);
			PurchaseButton.SetActive (false);
			NextBtn.SetActive(false);
		}
		// Only blueStatus stays active, which makes OnPurchaseButtonPressed charge the blue price.
		blueStatus.SetActive(true);
		greenStatus.SetActive(false);
		orangeStatus.SetActive(false);
		redStatus.SetActive(false);
		purpleStatus.SetActive(false);
		pinkStatus.SetActive(false);

		// Hides the other cars' lock icons so only the selected car's lock can be visible.
		greenLock.SetActive(false);
		orangeLock.SetActive(false);
		redLock.SetActive(false);
		pinkLock.SetActive(false);
	}
	/***************************Method OnGreenCar()************************/
	public void OnGreenCar()
	{
		PlayerPrefs.SetString ("Player_Car", "Green");
		textureAnim.SetInteger ("TextureAnim",1);

		// Same owned and locked handling as OnBlueCar, keyed on Green_Lock.
		if (PlayerPrefs.GetInt ("Green_Lock", 0) == 1) {
			playerBody.GetComponent<Renderer>().material = green;
			greenLock.SetActive(false);
			NextBtn.SetActive(true);
			PurchaseButton.SetActive(false);
		} else if (PlayerPrefs.GetInt ("Green_Lock", 0) == 0) {
			playerBody.GetComponent<Renderer> ().material = green;
			greenLock.SetActive (true);
			PurchaseButton.SetActive (false);
			NextBtn.SetActive(false);
		}
		blueStatus.SetActive(false);
		greenStatus.SetActive(true);
		orangeStatus.SetActive(false);
		redStatus.SetActive(false);
		purpleStatus.SetActive(false);
		pinkStatus.SetActive(false);

		blueLock.SetActive(false);
		orangeLock.SetActive(false);
		redLock.SetActive(false);
		pinkLock.SetActive(false);
	}
	/***************************Method OnOrangeCar()************************/
	public void OnOrangeCar()
	{
		PlayerPrefs.SetString("Player_Car", "Orange");
		textureAnim.SetInteger ("TextureAnim",2);
		// Same owned and locked handling as OnBlueCar, keyed on Orange_Lock.
		if (PlayerPrefs.GetInt ("Orange_Lock", 0) == 1) {
			playerBody.GetComponent<Renderer>().material = orange;
			orangeLock.SetActive(false);
			NextBtn.SetActive(true);
			PurchaseButton.SetActive(false);
		} else if (PlayerPrefs.GetInt ("Orange_Lock", 0) == 0) {
			playerBody.GetComponent<Renderer> ().material = orange;
			orangeLock.SetActive (true);
			PurchaseButton.SetActive (false);
			NextBtn.SetActive(false);
		}
		blueStatus.SetActive(false);
		greenStatus.SetActive(false);
		orangeStatus.SetActive(true);
		redStatus.SetActive(false);
		purpleStatus.SetActive(false);
		pinkStatus.SetActive(false);

		blueLock.SetActive(false);
		greenLock.SetActive(false);
		redLock.SetActive(false);
		pinkLock.SetActive(false);
	}

	/***************************Method OnRedCar()************************/
	public void OnRedCar()
	{
		PlayerPrefs.SetString("Player_Car", "Red");
		textureAnim.SetInteger ("TextureAnim",3);
		// Same owned and locked handling as OnBlueCar, keyed on Red_Lock.
		if (PlayerPrefs.GetInt ("Red_Lock", 0) == 1) {
			playerBody.GetComponent<Renderer>().material = red;
			redLock.SetActive(false);
			NextBtn.SetActive(true);
			PurchaseButton.SetActive(false);
		} else if (PlayerPrefs.GetInt ("Red_Lock", 0) == 0) {
			playerBody.GetComponent<Renderer> ().material = red;
			redLock.SetActive (true);
			PurchaseButton.SetActive (false);
			NextBtn.SetActive(false);
		}
		blueStatus.SetActive(false);
		greenStatus.SetActive(false);
		orangeStatus.SetActive(false);
		redStatus.SetActive(true);
		purpleStatus.SetActive(false);
		pinkStatus.SetActive(false);

		blueLock.SetActive(false);
		greenLock.SetActive(false);
		orangeLock.SetActive(false);
		pinkLock.SetActive(false);
	}
	/***************************Method OnPurpleCar()************************/
	public void OnPurpleCar()
	{
		// Purple has no lock key and no price: it is always selectable, Next is always enabled and
		// any insufficient-cash message is cleared.
		PlayerPrefs.SetString("Player_Car", "Purple");

		textureAnim.SetInteger ("TextureAnim",0);
		playerBody.GetComponent<Renderer>().material = purple;

		InsuffCashImg.SetActive(false);
		NextBtn.SetActive(true);
		PurchaseButton.SetActive(false);

		blueStatus.SetActive(false);
		greenStatus.SetActive(false);
		orangeStatus.SetActive(false);
		redStatus.SetActive(false);
		purpleStatus.SetActive(true);
		pinkStatus.SetActive(false);

		blueLock.SetActive(false);
		greenLock.SetActive(false);
		redLock.SetActive(false);
		pinkLock.SetActive(false);
		orangeLock.SetActive(false);
	}
	/***************************Method OnPinkCar()************************/
	public void OnPinkCar()
	{
		PlayerPrefs.SetString("Player_Car" ,"Pink");
		textureAnim.SetInteger ("TextureAnim",5);
		// The key is spelled pink_Lock with a lowercase p; it must match the key written in
		// OnPurchaseButtonPressed exactly, since PlayerPrefs keys are case-sensitive.
		if (PlayerPrefs.GetInt ("pink_Lock", 0) == 1) {
			playerBody.GetComponent<Renderer>().material = pink;
			pinkLock.SetActive(false);
			NextBtn.SetActive(true);
			PurchaseButton.SetActive(false);
		} else if (PlayerPrefs.GetInt ("pink_Lock", 0) == 0) {
			playerBody.GetComponent<Renderer> ().material = pink;
			pinkLock.SetActive (true);
			PurchaseButton.SetActive (false);
			NextBtn.SetActive(false);
		}
		blueStatus.SetActive(false);
		greenStatus.SetActive(false);
		orangeStatus.SetActive(false);
		redStatus.SetActive(false);
		purpleStatus.SetActive(false);
		pinkStatus.SetActive(true);

		blueLock.SetActive(false);
		greenLock.SetActive(false);
		orangeLock.SetActive(false);
		redLock.SetActive(false);
	}
	/***************************Method OnNextBtn()************************/
	public void OnNextBtn()
	{
		// Loads synchronously by name; the scene must be listed in the build settings.
		Application.LoadLevel(nextScene);
	}
	/***************************Method OnBackBtn()************************/
	public void OnBackBtn()
	{
		Application.LoadLevel(previousScene);
	}
	/***************************Method OnPurchaseButtonPressed()************************/
	public void OnPurchaseButtonPressed()
	{
		
		// The branch is chosen by the first active status object in the order blue, green, orange,
		// red, pink; activeInHierarchy also needs the object's parents to be active. Prices are
		// blue 10000, orange 50000, and green, red and pink 20000 each.
		if (blueStatus.activeInHierarchy) {
			// Example: with TOTAL_CASH 25000 and blue selected, 25000 >= 10000, so 15000 is saved
			// and Blue_Lock becomes 1; with 8000 nothing is deducted and the insufficient-cash
			// image appears.
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 10000) {
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 10000);
				PlayerPrefs.SetInt ("Blue_Lock", 1);
				blueLock.SetActive(false);
				InsuffCashImg.SetActive (false);
					NextBtn.SetActive(true);
					PurchaseButton.SetActive(false);
					
					// Each successful branch writes its own PLAYER_CAR value, 2 in this one.
					PlayerPrefs.SetInt("PLAYER_CAR",2);
			} else {
				InsuffCashImg.SetActive (true);
			}
		} else if (greenStatus.activeInHierarchy) {
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 20000) {
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 20000);
				PlayerPrefs.SetInt ("Green_Lock", 1);
				greenLock.SetActive(false);
				InsuffCashImg.SetActive (false);
					NextBtn.SetActive(true);
					PurchaseButton.SetActive(false);
					PlayerPrefs.SetInt("PLAYER_CAR",3);
			} else {
				InsuffCashImg.SetActive (true);
			}
		} else if (orangeStatus.activeInHierarchy) {
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 50000) {
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 50000);
				PlayerPrefs.SetInt ("Orange_Lock", 1);
				orangeLock.SetActive(false);
				InsuffCashImg.SetActive (false);
					NextBtn.SetActive(true);
					PurchaseButton.SetActive(false);
					PlayerPrefs.SetInt("PLAYER_CAR",4);
			} else {
				InsuffCashImg.SetActive (true);
			}
		} else if (redStatus.activeInHierarchy) {
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 20000) {
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 20000);
				PlayerPrefs.SetInt ("Red_Lock", 1);
				redLock.SetActive(false);
				InsuffCashImg.SetActive (false);
				
					NextBtn.SetActive(true);
					PurchaseButton.SetActive(false);
				PlayerPrefs.SetInt("PLAYER_CAR",3);
			} else {
				InsuffCashImg.SetActive (true);
			}
		} else if (pinkStatus.activeInHierarchy) {
			if (PlayerPrefs.GetInt ("TOTAL_CASH", 0) >= 20000) {
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) - 20000);
				PlayerPrefs.SetInt ("pink_Lock", 1);
				pinkLock.SetActive(false);
				InsuffCashImg.SetActive (false);
				
					NextBtn.SetActive(true);
					PurchaseButton.SetActive(false);

					PlayerPrefs.SetInt("PLAYER_CAR",3);
			} else {
				InsuffCashImg.SetActive (true);
			}
		}else {
				InsuffCashImg.SetActive(false);
		}
	}

	public void OnButtonClick()
	{
		// PlayOneShot lets clicks overlap without stopping the clip started in Start.
		source.PlayOneShot (btnClick);
	}

}
