/*
 * Drives the player's race car: arrow keys or single-finger swipes change among three lanes or
 * spend stored boost and slow-motion charges, and each frame the speed of the hoMove path follower
 * is nudged up or down between minSpeed and maxSpeed. Trigger contacts with tagged objects apply
 * opponent-hit damage, refill fuel or health, and add cash or pickup counts kept in PlayerPrefs.
 * Start locks input and brakes; NormalBehaviour, invoked 5 seconds later and again 5 seconds after
 * each boost or slow motion, restores the speed limits and unlocks controls by the PlayerPrefs
 * "Tutorial" stage. Empty fuel or too many hits brake the car to a stop and schedule GameOver,
 * while LevelComBehaviuor stops it for a finished level.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PlayerCar_AI : MonoBehaviour {
	/// <summary>
	/// Number of equal steps the health bar is split into; each counted opponent hit removes one
	/// step.
	/// </summary>
	public int maxAllowHit;
	public Renderer playerCar;
	public Material blue;
	public Material green;
	public Material orange;
	public Material red;
	public Material purple;
	public Material pink;
	public GameObject mainCam;
	public Animator myAnim;
	public hoMove myHM;
	public GameObject oppCars;
	public GameObject finalCam;
	public Animator player;
	public GameObject shadow;
	
	[HideInInspector]
	public int myLine;
	private Vector3 startPos;
	/// <summary>
	/// Latches after one swipe so a single touch fires at most one action until the finger lifts.
	/// </summary>
	private bool isTouch;
	/// <summary>
	/// While true, lane-change swipes and arrow keys do nothing.
	/// </summary>
	public static bool horTouch;
	public TutorialManager 	Tutorial;
	public UnityEngine.UI.Image fuelTank;
	public UnityEngine.UI.Image fuelBar;
	public UnityEngine.UI.Image healthImg;
	public UnityEngine.UI.Image HealthBarImg;
	public GameObject BoostPlus1Obj;
	public GameObject MotionPlus1Obj;

	public Text cashText;
	public Text boostText;
	public Text slowMotionText;
	float distanceTravelled;
	
	/// <summary>
	/// Counts hits taken, starting at 1, rather than health left; healing lowers it and a full bar
	/// resets it to 1.
	/// </summary>
	private int healthPoint = 1; 
	
	public GM GameManager;
	public GameObject boostObj;
	private static bool boosted;
	
	[HideInInspector]
	public bool touchLockUp;
	
	[HideInInspector]
	public bool touchLockDown;
	
	public GameObject slowMotionObj;

	[HideInInspector]
	public bool REFILL;
	
	Vector3 lastPosition;
	public Text CarSpeedText;

	/// <summary>
	/// maxSpeed as set at Start, kept so NormalBehaviour can restore it after a boost raised
	/// maxSpeed to 150.
	/// </summary>
	private float levelSpeed;
	public int[] speedBreakPointA;
	public int[] speedBreakPointB;
	public int[] speedBreakPointC;
	public int[] speedBreakPointD;
	public int[] speedBreakPointE;

	/// <summary>
	/// While true, Update lowers speed toward minSpeed instead of raising it.
	/// </summary>
	private bool carBreak;
	/// <summary>
	/// Set during a boost so Update never starts braking, even above maxSpeed + 10.
	/// </summary>
	private bool overSpeed;
	[HideInInspector]
	public static bool conditionalBreak;
	/// <summary>
	/// Keeps FuelEndedBehaviour from running more than once.
	/// </summary>
	private bool onceFuel;
	private bool onceHit;
	
	public AudioSource source; //handles all the audio.
	
	public AudioClip crowedCheering;
	
	public AudioClip cashCollect;
	public AudioClip boostActive;
	public AudioClip boostCollect;
	public AudioClip slowActive;
	public AudioClip slowPickUp;
	public AudioClip fuelCollect;
	public AudioClip fuelPickUp;
	public AudioClip healthCollect;
	public AudioClip lowHealth;
	public AudioClip lowFuel;
	public AudioClip cashPickUp;
	
	public AudioClip playerCrashed;
	public AudioClip crash_1;
	public AudioClip crash_2;
	public AudioClip crash_3;
	public AudioClip crash_4;
	
	//For Swipe Check
	private float minSwipeDistX = 50;
	/// <summary>
	/// Together with minSwipeDistX, the screen-pixel distance along one axis a touch must move from
	/// its start to count as a swipe.
	/// </summary>
	private float minSwipeDistY = 50;	
	public float maxSpeed = 100f;
	public float minSpeed = 20f;
	public float speedIncrement = 0.1f;
	public float speedDeccrement = 0.2f;
	
	/// <summary>
	/// Time.time after which the next low-fuel beep may play; warningInterval spaces the beeps one
	/// second apart.
	/// </summary>
	float nextWarningTime = 1f;
	float nextHealthWarningTime = 1f;
	float warningInterval = 1f;
	
	void Start () {
		myAnim = gameObject.GetComponent<Animator> ();
		source = GetComponent<AudioSource>();
		// Objects found by name here replace whatever was assigned in the inspector.
		mainCam = GameObject.Find ("Main Camera");
		myHM = GameObject.Find ("GrandParent").GetComponent<hoMove> ();
		oppCars = GameObject.Find ("OppnentCars");
		cashText = GameObject.Find ("Canvas/PlayScrn/LapsCash/Cash/Cash Text").GetComponent<Text>();
		finalCam = GameObject.Find ("LevelComplete Cam");
		player = GameObject.Find ("Vehicle").GetComponentInChildren<Animator>();
		shadow = GameObject.Find ("PlayerObjects/Shadow");

		horTouch = true;
		
		touchLockUp = true;
		touchLockDown = true;
		finalCam.SetActive (false);
		player.Stop();
		
		oppCars.SetActive (true);
		// The car stays still on its path until NormalBehaviour enables hoMove.
		myHM.enabled = false;
		
		// Saved before any boost can change maxSpeed.
		levelSpeed = maxSpeed;
		
		carBreak = true;
		
		conditionalBreak = true;
		
		source.PlayOneShot (crowedCheering);
		
		shadow.SetActive (false);
		
		// Controls and normal driving start only after this 5-second delay.
		Invoke("NormalBehaviour",5f);
		
		// Any other stored value keeps the inspector's material.
		if(PlayerPrefs.GetString("Player_Car") == "Purple")
		{
			playerCar.material = purple;
		}
		
		else if(PlayerPrefs.GetString("Player_Car") == "Blue")
		{
			playerCar.material = blue;
		}
		
		else if(PlayerPrefs.GetString("Player_Car") == "Orange")
		{
			playerCar.material = orange;
		}
		
		else if(PlayerPrefs.GetString("Player_Car") == "Green")
		{
			playerCar.material = green;
		}
		
		else if(PlayerPrefs.GetString("Player_Car") == "Red")
		{
			playerCar.material = red;
		}
		
		else if(PlayerPrefs.GetString("Player_Car") == "Pink")
		{
			playerCar.material = pink;
		}
		
		// At tutorial stage 0, three boost and three slow-motion charges are added to the stored
		// counts.
		if(PlayerPrefs.GetInt("Tutorial",0) == 0) {
			Tutorial.enabled = true;
			PlayerPrefs.SetInt("Boost_PickUNum",PlayerPrefs.GetInt("Boost_PickUNum",0) + 3);
			PlayerPrefs.SetInt("Slow_PickUpNum",PlayerPrefs.GetInt("Slow_PickUpNum",0) + 3);
		}
		
		boostText.text = ""+PlayerPrefs.GetInt("Boost_PickUNum");
		slowMotionText.text = ""+ PlayerPrefs.GetInt("Slow_PickUpNum");
		
	}
	
	void Update () {
		
		// Animation speeds up with the car, e.g. 0.1 at standstill and 0.1 + 100/80 = 1.35 at
		// speed 100.
		myAnim.speed = 0.1f + myHM.speed / 80f;
		CarSpeedText.text = "" + (int)myHM.speed;
		
		// Per-frame steps; within one frame, acceleration and braking exclude each other because
		// one needs carBreak false and the other true.
		if (myHM.speed < maxSpeed && !carBreak && !conditionalBreak) {
			myHM.speed += speedIncrement;
			myHM.ChangeSpeed(myHM.speed);
		}
		
		if (myHM.speed > minSpeed && carBreak){
			myHM.speed -= speedDeccrement;
			myHM.ChangeSpeed(myHM.speed);
		}
		// Outside a boost, braking starts only once speed passes maxSpeed by more than 10: after a
		// boost ends with maxSpeed back at, say, 100, a car at 140 brakes each frame until it is
		// at 110 or less, and between 100 and 110 it holds speed.
		if (overSpeed && !conditionalBreak) {
			carBreak = false;
		}
		else if (!overSpeed && !conditionalBreak){
			if (myHM.speed > maxSpeed + 10) {
				carBreak = true;
			}	
			else {
				carBreak = false;
			}
			
		}
		// Turns on the level-complete camera when hoMove reaches waypoint 590 while
		// LapsManager.semiFinal is set.
		if (myHM.currentPoint.Equals (590) && LapsManager.semiFinal) 
		{
			
			finalCam.SetActive(true);
		}
		// The else-if chain lets at most one arrow key act per frame.
		if (Input.GetKeyDown (KeyCode.RightArrow)) { SwipeRight (); 
		}
		else if (Input.GetKeyDown (KeyCode.LeftArrow)) { SwipeLeft (); 
		}
		else if (Input.GetKeyDown (KeyCode.UpArrow)) {  SwipeUp (); 
		}
		else if (Input.GetKeyDown (KeyCode.DownArrow)) {  SwipeDown ();
		}
		
		if (Input.touchCount > 0) {
			// Only the first touch is read; startPos records where it began.
			Touch touch = Input.touches [0];
			switch (touch.phase) {
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Moved:
				float swipeDistHorizontal = (new Vector3 (touch.position.x, 0, 0) - new Vector3 (startPos.x, 0, 0)).magnitude;
				float swipeDistVertical = (new Vector3 (0, touch.position.y, 0) - new Vector3 (0, startPos.y, 0)).magnitude;
				// Horizontal is checked first, so a diagonal drag past both thresholds sets
				// isTouch there and the vertical action is skipped.
				if (swipeDistHorizontal > minSwipeDistX) {
					float swipeValue = Mathf.Sign (touch.position.x - startPos.x);
					if (swipeValue > 0 && isTouch == false) //move right
					{
						isTouch = true;
						SwipeRight();
					} else if (swipeValue < 0 && isTouch == false) //move left
					{
						isTouch = true;
						SwipeLeft();
					}
				}

				if (swipeDistVertical > minSwipeDistY) {
					float swipeValue = Mathf.Sign (touch.position.y - startPos.y);
					if (swipeValue > 0 && isTouch == false) //move up
					{
						isTouch = true;
						SwipeUp();
					} else if (swipeValue < 0 && isTouch == false) //move down
					{
						isTouch = true;
						SwipeDown();
					}
				}
				break;
			case TouchPhase.Ended:
				isTouch = false;
				break;
			}
		}
		
		
		// Fuel drains at 0.04 per second, so a full tank lasts 25 seconds of unlocked play; it
		// pauses while boost or slow motion holds the locks.
		if(!touchLockUp && !touchLockDown) {
			if (fuelBar.fillAmount >= 0.000001f)
			{
				fuelBar.fillAmount -= 0.04f * Time.deltaTime;
			}
			
			else if(!onceFuel)
			{
				onceFuel = true;
				FuelEndedBehaviour ();
			}
		}
		
		if(fuelBar.fillAmount < 0.4){
			if (Time.time > nextWarningTime) {
				nextWarningTime = Time.time + warningInterval;
				source.PlayOneShot (lowFuel, 0.5f);
			}	
			fuelTank.GetComponent<Animator>().SetInteger("HealthFuel",1);
		}
		else{
			fuelTank.GetComponent<Animator>().SetInteger("HealthFuel",0);
		}
		
		// Health warning starts once healthPoint exceeds maxAllowHit - 3, e.g. with maxAllowHit 10
		// after 7 hits, when the bar is at 0.3.
		if(healthPoint > (maxAllowHit - 3)) {
			if (Time.time > nextHealthWarningTime) {
				nextHealthWarningTime = Time.time + warningInterval;
				source.PlayOneShot (lowHealth, 0.5f);
			}
			healthImg.GetComponent<Animator>().SetInteger("HealthFuel",1);
		}
		else{
			healthImg.GetComponent<Animator>().SetInteger("HealthFuel",0);
		}
	}
	
	/// <summary>
	/// Moves one lane right; already in the right lane nothing changes. SwipeLeft mirrors this.
	/// </summary>
	void SwipeRight(){
		if(!horTouch) {
			if(myLine == 0){
				myAnim.SetInteger("CarLine",1);
				myLine = 1;
			}	
			
			else if(myLine == -1){
				myAnim.SetInteger("CarLine",0);
				myLine = 0;
			}
			if(PlayerPrefs.GetInt("Tutorial",0) == 0) {
				Tutorial.ShowUpHelp();
			}
		}
	}
	
	void SwipeLeft(){
		if(!horTouch) {
			if(myLine == 0){
				myAnim.SetInteger("CarLine",-1);
				myLine = -1;
			}
			
			else if(myLine == 1){
				myAnim.SetInteger("CarLine",0);
				myLine = 0;
			}
			if(PlayerPrefs.GetInt("Tutorial",0) == 0) {
				Tutorial.ShowUpHelp();
			}
		}
	}
	
	void SwipeUp(){
		IamBoosted ();
	}
	
	void SwipeDown(){
		SlowMotion ();
	}


	void OnTriggerEnter (Collider obj) {
		
		if (obj.gameObject.tag == "Opponent") {
			
			// The int overload excludes the upper bound, giving 1 to 4, one per crash clip.
			int rand = UnityEngine.Random.Range(1,5);
			
			switch (rand){
				
			case 1:
				source.PlayOneShot (crash_1, 0.5f);
				break;
				
			case 2:
				source.PlayOneShot (crash_2, 0.5f);
				break;
				
			case 3:
				source.PlayOneShot (crash_3, 0.5f);
				break;
				
			case 4:
				source.PlayOneShot (crash_4, 0.5f);
				break;
			}
			
			// Disabling the opponent's collider keeps the same car from counting twice.
			obj.GetComponent<BoxCollider>().enabled = false;
			obj.GetComponent<OpponenetCrash>().IamCrash();
			// Hits cost nothing during the start countdown, a boost or slow-motion window, or a
			// locked tutorial stage.
			if(!touchLockUp && !touchLockDown) {
				HealthBarImg.fillAmount -= 1.0f / maxAllowHit;
				// With maxAllowHit 4, healthPoint goes from 1 to 4 over three hits with the bar at
				// 0.25; the fourth hit empties the bar and crashes.
				if(healthPoint < maxAllowHit) {
					healthPoint ++;
				}
				else if(healthPoint >= maxAllowHit && !onceHit) {
					source.PlayOneShot (playerCrashed);
					onceHit = true;
					CrashBehaviour();
				}
			}
		}
		
		else if (obj.gameObject.tag == "FuelPickUp") {
			
			source.PlayOneShot (boostCollect);
			obj.gameObject.SetActive (false);
			source.PlayOneShot (fuelPickUp);
			// Adds 0.3 up to 0.9; from above 0.9 the bar snaps to 1, and Image clamps fillAmount
			// to 0..1 anyway.
			if(fuelBar.fillAmount <= 0.9f){
				fuelBar.fillAmount += 0.3f;
			}
			else if (fuelBar.fillAmount <= 1f && fuelBar.fillAmount >0.9f){
				fuelBar.fillAmount = 1f;
			}
		}
		
		else if (obj.gameObject.tag == "CashPickUp") {
			
			// Cash is stored in PlayerPrefs, so it persists beyond this run.
			PlayerPrefs.SetInt("CURRENT_CASH",PlayerPrefs.GetInt ("CURRENT_CASH",0) + 10);
			cashText.text = "" + PlayerPrefs.GetInt("CURRENT_CASH");
			source.PlayOneShot (cashCollect);
			obj.gameObject.SetActive (false);
			
		}
		
		else if (obj.gameObject.tag == "HealthPickUp") {
			
			source.PlayOneShot (healthCollect);
			obj.gameObject.SetActive (false);
			// With maxAllowHit 4, a bar at 0.5 becomes 0.75 and healthPoint drops by one; at 0.75
			// it snaps to full and healthPoint returns to 1.
			if(HealthBarImg.fillAmount < (1.0f - 1.0f / maxAllowHit)) {
				HealthBarImg.fillAmount += 1.0f / maxAllowHit;
				healthPoint --;
			}
			else if(HealthBarImg.fillAmount >= (1.0f - 1.0f / maxAllowHit)) {
				HealthBarImg.fillAmount = 1f;
				healthPoint = 1;
			}
		}
		
		else if (obj.gameObject.tag == "BoostPickUp") {
			
			source.PlayOneShot (boostCollect);
			obj.gameObject.SetActive (false);
			
			BoostPlus1Obj.SetActive (true);

			// Charges are stored in PlayerPrefs, so unused ones carry over to later runs.
			PlayerPrefs.SetInt("Boost_PickUNum",PlayerPrefs.GetInt("Boost_PickUNum",0) + 1);
			boostText.text = "" + PlayerPrefs.GetInt("Boost_PickUNum");
		}
		
		else if (obj.gameObject.tag == "MotionPickUp") {
			
			source.PlayOneShot (slowPickUp);
			obj.gameObject.SetActive (false);
			
			MotionPlus1Obj.SetActive (true);
			PlayerPrefs.SetInt("Slow_PickUpNum",PlayerPrefs.GetInt("Slow_PickUpNum",0) + 1);
			slowMotionText.text = "" + PlayerPrefs.GetInt("Slow_PickUpNum");
		}

		else if (obj.gameObject.tag == "RevivePickUp") {

			obj.gameObject.SetActive (false);
			PlayerPrefs.SetInt("REVIVE_PICKUP_NUMBERS",PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS",0) + 1);
			slowMotionText.text = "" + PlayerPrefs.GetInt ("Slow_PickUpNum");
		}
		
		else if (obj.gameObject.tag == "TurnEnter") {
			// Update recomputes carBreak on the next frame unless conditionalBreak is set, so this
			// braking holds only until then.
			carBreak = true;
			player.SetInteger ("Veh", 1);
		}
		
		else if (obj.gameObject.tag == "TurnExit") {
			player.SetInteger ("Veh", 0);
		}
	}
	
	void IamBoosted()
	{
		// Both locks close at once, even with no charge left, and reopen when the invoked
		// NormalBehaviour runs.
		if (!touchLockUp && !LapsManager.crossTheLine) {
			touchLockDown = true;
			touchLockUp = true;
			if(PlayerPrefs.GetInt("Boost_PickUNum") > 0) {
				PlayerPrefs.SetInt("Boost_PickUNum", PlayerPrefs.GetInt ("Boost_PickUNum") - 1);
				boostText.text = "" + PlayerPrefs.GetInt("Boost_PickUNum");
				source.PlayOneShot (boostActive);
				// A boost raises the cap to 150 and speeds acceleration to 0.5 per frame until
				// NormalBehaviour restores them.
				maxSpeed = 150f;
				speedIncrement = 0.5f;
				overSpeed = true;
				boostObj.SetActive (true);
				if(PlayerPrefs.GetInt("Tutorial",0) == 2) {
					Tutorial.MovingUp();
				}
			}
			Invoke("NormalBehaviour", 5f);
		}
	}
	
	void SlowMotion()
	{
		if (!touchLockDown && !LapsManager.crossTheLine) {
			touchLockUp = true;
			touchLockDown = true;
			
			if(PlayerPrefs.GetInt("Slow_PickUpNum") > 0) {
				source.PlayOneShot (slowActive);
				// Invoke runs on scaled time, so at half time scale the 5-second call below
				// arrives after about 10 real seconds.
				Time.timeScale = 0.5f;
				slowMotionObj.SetActive (true);
				PlayerPrefs.SetInt("Slow_PickUpNum",PlayerPrefs.GetInt("Slow_PickUpNum",0) - 1);
				
				
				slowMotionText.text = "" + PlayerPrefs.GetInt("Slow_PickUpNum");
				if(PlayerPrefs.GetInt("Tutorial",0) == 3) {
					Tutorial.FinishTutorial();
				}
			}
			Invoke ("NormalBehaviour", 5.0f);
		}
	}
	
	void NormalBehaviour()
	{
		// After the finish line nothing is restored, so the end-of-race braking stays in force.
		if (!LapsManager.crossTheLine) {
			lastPosition = this.transform.position;
			shadow.SetActive (true);
			Time.timeScale = 1;
			
			myHM.enabled = true;
			
			// Resets the vehicle animator, clearing any "Veh" turn state.
			player.Rebind();
			
			conditionalBreak = false;
			overSpeed = false;
			carBreak = false;
			
			minSpeed = 40f;
			maxSpeed = levelSpeed;
			speedIncrement = 0.9f;
			speedDeccrement = 0.9f;
			
			boostObj.SetActive (false);
			slowMotionObj.SetActive (false);
			
			// Unlocks by tutorial stage: 0 keeps everything locked, 1 allows lanes, 2 adds boost,
			// and any later stage adds slow motion.
			if(PlayerPrefs.GetInt("Tutorial",0) == 0) {
				horTouch = true;
				touchLockUp = true;
				touchLockDown = true;
			}
			else if(PlayerPrefs.GetInt("Tutorial",0) == 1) {
				horTouch = false;
				touchLockUp = true;
				touchLockDown = true;
			}
			else if(PlayerPrefs.GetInt("Tutorial",0) == 2) {
				horTouch = false;
				touchLockUp = false;
				touchLockDown = true;
			}
			else {
				horTouch = false;
				touchLockUp = false;
				touchLockDown = false;
			}
		}
	}
	
	void FuelEndedBehaviour()
	{
		oppCars.SetActive (false);
		shadow.GetComponent<Animator> ().enabled = true;
		
		boostObj.SetActive (false);
		slowMotionObj.SetActive (false);
		
		// With minSpeed 0 and both brake flags set, Update lowers speed by 0.7 per frame until the
		// car stops.
		speedDeccrement = 0.7f;
		minSpeed = 0f;
		conditionalBreak = true;
		carBreak = true;
		
		horTouch = true;
		touchLockDown = true;
		touchLockUp = true;
		
		// GameOver follows 5 seconds later and does nothing if the line was crossed by then.
		Invoke("GameOver", 5f);
	}
	
	void CrashBehaviour()
	{
		oppCars.SetActive (false);
		
		// Animator value 2 plays the crash pose instead of a lane.
		myAnim.SetInteger ("CarLine", 2);
		shadow.GetComponent<Animator>().enabled = true;
		
		speedDeccrement = 0.7f;
		conditionalBreak = true;
		carBreak = true;
		
		minSpeed = 0f; 

		horTouch = true;
		touchLockDown = true;
		touchLockUp = true;
		
		Invoke("GameOver", 5f);
	}
	
	/// <summary>
	/// Brakes to a stop like the failure paths, but hides opponents only after 5 seconds and
	/// schedules no GameOver.
	/// </summary>
	public void LevelComBehaviuor()
	{
		Invoke("OpponentFalse", 5f);
		
		boostObj.SetActive (false);
		slowMotionObj.SetActive (false);
		
		shadow.GetComponent<Animator> ().enabled = true;
		
		speedDeccrement = 0.7f;
		minSpeed = 0f;
		conditionalBreak = true;
		carBreak = true;
		
		horTouch = true;
		touchLockDown = true;
		touchLockUp = true;
	}
	
	void GameOver()
	{
		// Keeps a failure scheduled just before the finish from showing the failed screen.
		if (LapsManager.crossTheLine) {
			return;		
		}
		
		oppCars.SetActive (false);
		
		GameManager.ShowLevelFailedObjects ();
	}

	void OpponentFalse()
	{
		oppCars.SetActive (false);
	}
}
