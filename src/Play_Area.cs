/*
 * Runs a level's on-screen flow. Update advances a count-up timer while TimeStop is true, and the
 * pause, win, time-up and game-over paths each clear TimeStop, show a Canvas and mute
 * AudioListener. Resume and the continue options set TimeStop again. Paid continues spend coins
 * from Total_Coin, while the full ones first test the connection and show a rewarded ad. Coins,
 * best stars per level, the current level and the unlock count persist in PlayerPrefs, and sound
 * and ads go through the objects named forSound and Mobile_AD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Play_Area : MonoBehaviour {

	public RCC_Camera Rcc_Cam;

	public Text LevelTEXT;
	public Text BonusTEXt;
	public Text TotalTEXT;

	public Canvas PuaseC;
	public Canvas GameWinC;
	public Canvas TimeUpC;
	public Canvas GameOverC;
	public Canvas NoMoreCoin;
	public Image	carlife;

	/// <summary>
	/// Seconds elapsed in the level; it is compared with targetTime for the second star and set to
	/// 20 by the time continues.
	/// </summary>
	private float 		TimerCounter = 0.0f; 
	System.TimeSpan 	Ts;
	public Text 		Timer;
	public Text 		TimerB;
	public static bool	Stop;
	private float 		targetTime;

	public RawImage FirstStar;
	public RawImage SecondStar;
	public RawImage ThierdStart;
	public RawImage GearButton;
	public Texture[] GearBT;
	public RawImage GearBack;
	public Texture[] StarT;
	public Button TimeWatch;
	public Button GameOverWatch;
	public Canvas NO_Internet;
	public Canvas No_BikeC;
	public Animation LiftAnim;
	public GameObject Lift;
	public static bool BikePark = true;

	int gear;
	bool TimeStop=true;


	void Start ()
	{

		GetComponent<Level> ().enabled = true;

		// Moves the AudioListener off the persistent sound object onto this one, so only one of
		// the two holds a listener; Restart_Click moves it back before reloading.
		GameObject suSoundObj = GameObject.Find ("forSound");
		if (suSoundObj) {

			Destroy (suSoundObj.GetComponent<AudioListener> ());
			gameObject.AddComponent<AudioListener> ();
		}
		VolumeONOFF();

		GameObject mobileObj = GameObject.Find ("Mobile_AD");
		if (mobileObj) {

			GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
			mobile.HideBannerAds();
			mobile.HideBannerTop();
		}

		// The number of seconds within which the level must be finished to keep the second star.
		targetTime = (PlayerPrefs.GetInt ("TargetTime"));
	}
	//volume
	public void VolumeONOFF()
	{

		// A stored value other than 1, including the default 0, plays the play-area track, while 1
		// silences it; the menu music is stopped either way.
		int soundImage = PlayerPrefs.GetInt("soundImage");
		if (soundImage != 1) {

			GameObject suSoundObj = GameObject.Find ("forSound");
			if(suSoundObj){

				BGSound bg = suSoundObj.GetComponent<BGSound> ();
				bg.bgStop ();

				bg.playAreaPlay ();
			}

		} else {


			GameObject suSoundObj = GameObject.Find ("forSound");
			if(suSoundObj){

				BGSound bg = suSoundObj.GetComponent<BGSound> ();
				bg.bgStop ();
				bg.playAreaStop();
			}


		}
	}

	void Update () {
		if (TimeStop) {

			Time_StarDisplay ();
		}
	}

	public void Puase_Click()
	{
		PuaseC.enabled = true;

		TimeStop = false;

		// A time scale of zero freezes physics and makes deltaTime 0, and a listener volume of
		// zero mutes every sound, until Resume_Click restores both.
		Time.timeScale = 0;
		AudioListener.volume =0;
	}

	public void Resume_Click()
	{
		PuaseC.enabled = false;

		TimeStop = true;

		Time.timeScale = 1;
		AudioListener.volume = 1;
	}

	public void Cam_Click()
	{
		// Cycles TPS to FPS to TOP and back to TPS; any other mode is left as it is.
		if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.TPS) 
		{

			Rcc_Cam.cameraMode = RCC_Camera.CameraMode.FPS;
			Rcc_Cam.ResetCamera ();
		} 
		else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.FPS)
		{

			Rcc_Cam.cameraMode = RCC_Camera.CameraMode.TOP;
			Rcc_Cam.ResetCamera ();

		}
		else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.TOP)
		{
			Rcc_Cam.cameraMode = RCC_Camera.CameraMode.TPS;
			Rcc_Cam.ResetCamera ();

		}
	}

	public void Home_click()
	{
		PlayerPrefs.SetInt ("OneTimeSound",0);
		Time.timeScale = 1;
		AudioListener.volume = 1;
		SceneManager.LoadScene ("Splace");

		GameObject mobileObj = GameObject.Find ("Mobile_AD");
		if (mobileObj) {

			GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
			mobile.Show_I ();
		}
	}

	public void Gear_Click()
	{

		// Starting from 0, the first tap sends -1 to ChangingGear and the next sends 0, moving the
		// button pivot and swapping the backdrop texture each time.
		if (gear == 1) {

			GearButton.GetComponent<RectTransform> ().pivot = new Vector2(0.85f,-0.2f);
			GearBack.texture = GearBT [1];
			Rcc_Cam.playerCar.GetComponent<RCC_CarControllerV3> ().StartCoroutine ("ChangingGear", 0);

			gear = 0;
		}
		else if (gear == 0) {
			GearButton.GetComponent<RectTransform> ().pivot = new Vector2(0.85f,1.28f);
			GearBack.texture = GearBT [0];

			Rcc_Cam.playerCar.GetComponent<RCC_CarControllerV3> ().StartCoroutine ("ChangingGear", -1);
			gear = 1;
		}
	}

	public void Rate_us()
	{

		GameObject mobileObj = GameObject.Find ("Mobile_AD");
		if (mobileObj) {

			GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
			mobile.RateUs();
		}
	}

	public void Restart_Click()
	{

		AudioListener.volume = 1;
		SceneManager.LoadScene ("Loading...");

		GameObject suSoundObj = GameObject.Find ("forSound");
		if (suSoundObj) {

			// This object goes with the old scene, so its listener is removed and one is added to
			// the persistent sound object.
			Destroy (gameObject.GetComponent<AudioListener> ());
			suSoundObj.AddComponent<AudioListener> ();


		}
	}	

	public void Stop_Horn()
	{
		GameObject suSoundObj = GameObject.Find ("forSound");
		BGSound bgs = suSoundObj.GetComponent<BGSound> ();
		bgs.SHorn ();

	}

	public void Horn_Click()
	{
		GameObject suSoundObj = GameObject.Find ("forSound");
		BGSound bgs = suSoundObj.GetComponent<BGSound> ();
		bgs.HornC ();

	}

	private void Time_StarDisplay() {


		// Max keeps the count from dropping below 0. TimeSpan.Minutes runs from 0 to 59, so 125.7
		// seconds shows 02:05 and an hour-long run shows 00:00 again.
		TimerCounter = Mathf.Max (0, TimerCounter + Time.deltaTime);
		Ts = System.TimeSpan.FromSeconds (TimerCounter);

		int min = Ts.Minutes;
		int sec = Ts.Seconds;


		Timer.text = min.ToString ("00") + ":" + sec.ToString ("00");
		TimerB.text = min.ToString ("00") + ":" + sec.ToString ("00");


	}

	public void Game_Win()
	{
		// Starts from three stars and drops one for running over targetTime and one for health
		// below 0.8: with a target of 60 s, finishing at 75 s with health 0.9 gives two stars.
		// Every win pays 300 plus 100 coins.
		int StarCount = 3;
		if (TimerCounter > targetTime) {
			
			SecondStar.texture = StarT [0];
			StarCount -= 1;
		}
		if (carlife.fillAmount < 0.8f) {

			ThierdStart.texture = StarT [0];
			StarCount -= 1;
		}

		// Keeps the best result per level, and a level never scored reads 0; it uses the level
		// number before levelUpValueSet below advances it.
		if (StarCount > PlayerPrefs.GetInt ("LevelStar_" + PlayerPrefs.GetInt ("Level"))) {
			PlayerPrefs.SetInt ("LevelStar_" + PlayerPrefs.GetInt ("Level"), StarCount);
		}

		TimeStop = false;

		int levelCoin = 300;
		int BonusCoin = 100;

		int TotalCoin = levelCoin + BonusCoin;

		LevelTEXT.text = (levelCoin.ToString());
		BonusTEXt.text = (BonusCoin.ToString());
		TotalTEXT.text = (TotalCoin.ToString());

		PlayerPrefs.SetInt ("Total_Coin",PlayerPrefs.GetInt("Total_Coin") + TotalCoin);

		GameWinC.enabled = true;
		AudioListener.volume = 0;

		// Needs BRAVELINSmoothCamera on the same object; making the Rigidbody kinematic stops
		// physics from moving the truck.
		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<Rigidbody>().isKinematic = true;
		levelUpValueSet ();
		// WaitForSeconds runs on scaled time, so the ad appears 1.5 seconds after the win panel.
		StartCoroutine ("Show_AD");

	}

	public void Time_Up()
	{

		TimeUpC.enabled = true;
		AudioListener.volume = 0;

		TimeStop = false;

		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();

	}

	public void Game_Over()
	{

		GameOverC.enabled = true;
		TimeStop = false;
		AudioListener.volume = 0;

		// The Gameover coroutine sets this back to true five seconds after a health continue.
		Cardriver.Crash = false;
	}

	void levelUpValueSet()
	{

		// Levels run from 1 to 24. Level 5 becomes 6 and raises unlockLevel from 5 to 6 only if it
		// was below 6, while 24 wraps to 1 without touching the unlock count.
		int nlvl = PlayerPrefs.GetInt ("Level");
		if (nlvl < 24) {
			PlayerPrefs.SetInt ("Level", ++nlvl);
			int unlock = PlayerPrefs.GetInt ("unlockLevel");
			if (nlvl > unlock) {
				PlayerPrefs.SetInt ("unlockLevel", ++unlock);
			}
		} else {
			PlayerPrefs.SetInt ("Level", 1);
		}


	}

	public void First_Time()
	{
		int cost = 150;
		// Exactly enough coins is accepted: paying 150 out of 400 leaves 250. Too few coins shows
		// NoMoreCoin and changes nothing.
		if (cost <= PlayerPrefs.GetInt ("Total_Coin")) {

			PlayerPrefs.SetInt("Total_Coin",PlayerPrefs.GetInt("Total_Coin") - cost);

			// The timer resumes from 20 seconds elapsed, not from zero.
			TimerCounter = 20f;
			TimeStop = true;

			TimeUpC.enabled = false;

			Time.timeScale = 1;
			AudioListener.volume = 1;

			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
		} else {
			
			NoMoreCoin.enabled = true;
		}
	}

	public void No_Coin_Click()
	{

		NoMoreCoin.enabled = false;

	}

	public void second_time()
	{
		int cost = 300;
		if (cost <= PlayerPrefs.GetInt ("Total_Coin")) {

			PlayerPrefs.SetInt("Total_Coin",PlayerPrefs.GetInt("Total_Coin") - cost);

			TimerCounter = 20f;
			TimeStop = true;

			TimeUpC.enabled = false;

			Time.timeScale = 1;
			AudioListener.volume = 1;

			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
		} else {
			NoMoreCoin.enabled = true;
		}
	}

	public void full_time()
	{
		StartCoroutine ("CheckInternetConnectionT");
	}

	public void Give_FullTime()
	{

		TimeUpC.enabled = false;
		AudioListener.volume = 1;
		TimeStop = true;

		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();

	}



	public void first_health()
	{
		int cost = 150;
		if (cost <= PlayerPrefs.GetInt ("Total_Coin")) {
			
			PlayerPrefs.SetInt("Total_Coin",PlayerPrefs.GetInt("Total_Coin") - cost);

			// Revives with a quarter of full health; second_Health gives half and Give_Health
			// gives all of it.
			carlife.fillAmount = 0.25f;

			GameOverC.enabled = false;

			AudioListener.volume = 1;

			TimeStop = true;

			// Crash was cleared in Game_Over and is set again after five seconds.
			StartCoroutine ("Gameover");
		} else {
			NoMoreCoin.enabled = true;
		}
	}

	public void second_Health()
	{
		int cost = 300;
		if (cost <= PlayerPrefs.GetInt ("Total_Coin")) {

			PlayerPrefs.SetInt("Total_Coin",PlayerPrefs.GetInt("Total_Coin") - cost);


			carlife.fillAmount = 0.5f;

			GameOverC.enabled = false;

			AudioListener.volume = 1;

			TimeStop = true;
			StartCoroutine ("Gameover");
		} else {
			NoMoreCoin.enabled = true;
		}
	}


	public void full_health()
	{
		StartCoroutine ("CheckInternetConnectionH");
	}

	public void Give_Health()
	{
		GameOverC.enabled = false;

		TimeStop = true;

		carlife.fillAmount = 1;

		AudioListener.volume = 1;

		StartCoroutine ("Gameover");

	}

	public void No_Bike()
	{
		No_BikeC.enabled = true;
	}

	public void Ok_oninter()
	{
		NO_Internet.enabled = false;
	}

	IEnumerator CheckInternetConnectionT() { 
		WWW www = new WWW("http://google.com");
		// Waits until the request finishes; a null error counts as online.
		yield return www;
		if (www.error == null)
		{

			// The button stays disabled until TImeWatch re-enables it ten seconds later.
			TimeWatch.interactable = false;

			PlayerPrefs.SetInt("Time",1);
			GameObject mobileObj = GameObject.Find ("Mobile_AD");
			if (mobileObj) {

				GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
				mobile.Show_R();
			}

			StartCoroutine ("TImeWatch");


		}

		else
		{
			NO_Internet.enabled = true;
		}
		StopCoroutine ("CheckInternetConnection");
	}
	/// <summary>
	/// Plays the lift animation forward at 0.8 speed; revears sets the same state to -0.8 so that
	/// it runs backward.
	/// </summary>
	public void Forword()
	{
		LiftAnim.Play ();
		LiftAnim ["Take 001"].speed = 0.8f;
	}
	public void revears()
	{
		LiftAnim ["Take 001"].speed = -0.8f;
	}

	IEnumerator TImeWatch()
	{
		// This runs on scaled time, so while the game is paused at timeScale 0 the wait does not
		// advance.
		yield return new WaitForSeconds (10);
			TimeWatch.interactable = true;
		StopCoroutine ("FreebuttonF");

	}

	IEnumerator CheckInternetConnectionH() { 
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error == null)
		{

			GameOverWatch.interactable = false;

			PlayerPrefs.SetInt("GameOver",1);
			GameObject mobileObj = GameObject.Find ("Mobile_AD");
			if (mobileObj) {

				GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
				mobile.Show_R();
			}
			StartCoroutine ("GImeWatch");



		}

		else
		{
			NO_Internet.enabled = true;
		}
		StopCoroutine ("CheckInternetConnection");
	}
	IEnumerator GImeWatch()
	{

		yield return new WaitForSeconds (10);

		GameOverWatch.interactable = true;
		StopCoroutine ("FreebuttonF");

	}

	IEnumerator Show_AD()
	{
		yield return new WaitForSeconds (1.5f);

		GameObject AD = GameObject.Find ("Mobile_AD");
		if (AD) {

			GoogleMobileAdsDemoScript mobile = AD.GetComponent<GoogleMobileAdsDemoScript> ();
			mobile.Show_I ();
		}
		StopCoroutine ("Show_AD");

	}

	IEnumerator Gameover()
	{
		yield return new WaitForSeconds (5f);

		Cardriver.Crash = true;

		StopCoroutine ("Gameover");
	}

}
