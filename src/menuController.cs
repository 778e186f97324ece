/*
 * Runs the main menu scene, showing one dialog panel at a time and tracking the open one in
 * boolean flags that Escape uses to step back. Choices such as control mode, volume and selected
 * car are stored in PlayerPrefs for the game scenes. Car selection cycles through the cars array,
 * and checkCarUnlock gates the play button on saved levelComplete progress or a rewarded-video
 * unlock. Level buttons request a loading ad, show the loading image and load the matching scene
 * three seconds later through Invoke. Banners are shown or hidden through AdsManager and admobdemo
 * as panels open and close.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class menuController : MonoBehaviour
{

	public GameObject loadingImage;
	public GameObject settingDg, helpDg, quitDg;
	public GameObject soundOn, soundOff, steeringBtn, buttonsBtn, tiltBtn;
	public GameObject levelSelectionDg;
	public GameObject levelSelectionDg2;
	public GameObject levelSelectionDg1;
	public GameObject levelSelectionDg3;
	/// <summary>
	/// Each lockButtonK is hidden in Start once levelComplete exceeds K + 1.
	/// </summary>
	public GameObject lockButton2;
	public GameObject lockButton3;
	public GameObject lockButton4;
	public GameObject lockButton5;
	public GameObject lockButton6;
	public GameObject lockButton7;
	public GameObject lockButton8;
	public GameObject lockButton9;
	public GameObject lockButton10;
	public GameObject lockButton11;
	public GameObject lockButton12;
	public GameObject lockButton13;
	public GameObject lockButton14;
	public GameObject lockButton15;
	public GameObject lockButton16;
	public GameObject lockButton17;
	public GameObject lockButton18;
	public GameObject lockButton19;
	public GameObject lockButton20;
	public GameObject videoButton;
	/// <summary>
	/// Set true by the rewarded-video callback. Update consumes it on the next frame, calling
	/// addcar and then clearing it.
	/// </summary>
	public static bool addreward = false;

	/// <summary>
	/// Escape reads these flags to decide whether to step back, return to the main page or toggle
	/// the quit dialog. gotoMainPage clears all of them.
	/// </summary>
	bool isQuit = false, isHelp = false, isSetting = false, isLevelSelection = false, isLevelSelection2 = false, modeSelection = false;
	public GameObject menuBtns;
	public GameObject[] cars;
	public Image check;

	public Text lerpTest;
	float val1;
	public Image brakeBar, handlingBar, powerBar;
	

	public GameObject playBtn;
	public Text lockText;
	public Text noVideoText;

	Image soundOnImage, soundOffImage;
	float cv;
	public GameObject modeSelectionDg;
	/// <summary>
	/// Index into cars of the car on show. rightButton and leftButton wrap it around both ends, and
	/// it is saved as selectedCar when a mode is chosen.
	/// </summary>
	int carArrayIndex;
    
	void Start ()
	{


		addreward = false;

		// Deleting the key means a video unlock only lasts until this menu's Start runs again.
		PlayerPrefs.DeleteKey ("rewarded");

		soundOnImage = soundOn.GetComponent<Image> ();
		soundOffImage = soundOff.GetComponent<Image> ();
		lockText.enabled = false;
		playBtn.SetActive (true);

		// Invoke delays run on scaled time, so a timeScale of 0 left over from a paused scene
		// would keep the level loads from ever firing.
		Time.timeScale = 1;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The check mark sits at x 315 for button controls and x 210 for tilt. A missing mode key
		// counts as buttons.
		if (PlayerPrefs.GetString ("mode", "buttons") == "buttons") {
			check.rectTransform.localPosition = new Vector3 (315, -45, 0);
		}
		else {
			check.rectTransform.localPosition = new Vector3 (210, -45, 0);
		}

		isLevelSelection = isLevelSelection2 = false;

		gotoMainPage ();

		// A missing volume key reads as 0 and falls into the muted branch below.
		if (PlayerPrefs.GetInt ("volume") == 1) {
			AudioListener.volume = 1;
			soundOn.SetActive (true);
			soundOff.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("volume") == 0) {
			AudioListener.volume = 0;
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}


		// With the default of 2, no lock is removed. A saved value of 5 hides lockButton2 and
		// lockButton3, since each lockButtonK needs a value above K + 1.
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 3) {
			lockButton2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 4) {
			lockButton3.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 5) {
			lockButton4.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 6) {
			lockButton5.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 7) {
			lockButton6.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 8) {
			lockButton7.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 9) {
			lockButton8.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 10) {
			lockButton9.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 11) {
			lockButton10.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 12) {
			lockButton11.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 13) {
			lockButton12.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 14) {
			lockButton13.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 15) {
			lockButton14.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 16) {
			lockButton15.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 17) {
			lockButton16.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 18) {
			lockButton17.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 19) {
			lockButton18.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 20) {
			lockButton19.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("levelComplete", 2) > 21) {
			lockButton20.SetActive (false);
		}




		modeSelectionDg.SetActive (false);
		videoButton.SetActive (false);
		AdsManager.Instance.hideBanner ();


		// When isnext is set by another scene, the menu opens straight onto level selection with
		// banners shown. The flag is then cleared so that only this entry does so.
		if (myPlayController.isnext) {
			print ("Called? ");
			careerButton ();
			AdsManager.Instance.showBanner ();
			admobdemo.Instance.showabsbanner ();
			myPlayController.isnext = false;
		}
			
	}

	void Update ()
	{
		if (addreward) {
			addcar ();
			addreward = false;
		}
		
		
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// From either level-selection page, Escape goes back to mode selection through
			// playButton. Other open dialogs return to the main page.
			if (isHelp || isSetting || modeSelection || isLevelSelection || isLevelSelection2) {

				if (isLevelSelection || isLevelSelection2) {
					playButton ();
				}
				else {
					gotoMainPage ();
				}
				
			}
			else {
				
				// With no dialog open, Escape toggles the quit dialog, and a second press closes
				// it through gotoMainPage.
				isQuit = !isQuit;
				
				if (isQuit) {
					menuBtns.SetActive (false);
					admobdemo.Instance.showabsbanner ();
					AdsManager.Instance.QuitAd ();
					quitDg.SetActive (true);
				}
				else {
					
					gotoMainPage ();
				}
			}
		
		}
		
		
	}


	/// <summary>
	/// Opens the quit dialog like the Escape path, also showing the banner. It sets isQuit so that
	/// the next Escape closes the dialog.
	/// </summary>
	public void exit ()
	{
		menuBtns.SetActive (false);

		admobdemo.Instance.showabsbanner ();
		AdsManager.Instance.showBanner ();
		AdsManager.Instance.QuitAd ();
		quitDg.SetActive (true);
		isQuit = true;
	}


	public void careerButton ()
	{
		// Storing the index here is what passes the chosen car on to the level scenes.
		PlayerPrefs.SetInt ("selectedCar", carArrayIndex);
		isLevelSelection = true;
		isLevelSelection2 = false;
		levelSelectionDg.SetActive (true);
		levelSelectionDg1.SetActive (true);
		menuBtns.SetActive (false);
	}



	public void nextSL ()
	{
		isLevelSelection2 = true;
		isLevelSelection = false;
		levelSelectionDg1.SetActive (false);
		levelSelectionDg2.SetActive (true);

	}


	public void nextSL1 ()
	{

		isLevelSelection2 = true;
		isLevelSelection = false;
		levelSelectionDg1.SetActive (false);
		levelSelectionDg2.SetActive (false);
		levelSelectionDg3.SetActive (true);

	}


	public void backSL ()
	{
		isLevelSelection = true;
		isLevelSelection2 = false;
		levelSelectionDg1.SetActive (true);
		levelSelectionDg2.SetActive (false);

	}

	public void backSL1 ()
	{
		isLevelSelection = true;
		isLevelSelection2 = false;
		levelSelectionDg1.SetActive (false);
		levelSelectionDg2.SetActive (true);
		levelSelectionDg3.SetActive (false);

	}





	/// <summary>
	/// Static, so it keeps its value across scene reloads, and freeFlightButton requests its
	/// loading ad only the first time in a run of the app.
	/// </summary>
	static bool ftAd = true;

	public void freeFlightButton ()
	{
		
		PlayerPrefs.SetInt ("selectedCar", carArrayIndex);
		loadingImage.SetActive (true);
		if (ftAd) {
			
			AdsManager.Instance.LevelLoadingAd ();
			ftAd = false;
		}
		
		
		// Unlike the level buttons, this loads scene 2 at once, without the three-second delay.
		Application.LoadLevel (2);
	}
	
	public void playButton ()
	{
		menuBtns.SetActive (false);
		modeSelection = true;
		modeSelectionDg.SetActive (true);
		levelSelectionDg.SetActive (false);

		isLevelSelection = false;
		isLevelSelection2 = false;

		admobdemo.Instance.showabsbanner ();
		AdsManager.Instance.showBanner ();

	}

	

	public void settingButton ()
	{
		isSetting = true;
		settingDg.SetActive (true);
		helpDg.SetActive (false);
		admobdemo.Instance.showabsbanner ();
		AdsManager.Instance.showBanner ();
		menuBtns.SetActive (false);
	}
	
	public void helpButton ()
	{
		isHelp = true;
		helpDg.SetActive (true);
	}
	
	public void moreButton ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	

	public void buttonsControl ()
	{
		PlayerPrefs.SetString ("mode", "buttons");
		PlayerPrefs.SetString ("firstTimePlay", "false");
		check.rectTransform.localPosition = new Vector3 (315, -45, 0);
	}
	
	public void tiltControl ()
	{
		PlayerPrefs.SetString ("mode", "tilt");
		PlayerPrefs.SetString ("firstTimePlay", "false");
		check.rectTransform.localPosition = new Vector3 (210, -45, 0);
	}
	

	
	/// <summary>
	/// Pressing the shown "on" icon mutes audio and swaps in the "off" icon. soundOffButton does
	/// the reverse.
	/// </summary>
	public void soundOnButton ()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt ("volume", 0);
		soundOn.SetActive (false);
		soundOff.SetActive (true);
	}
	
	public void soundOffButton ()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt ("volume", 1);
		soundOn.SetActive (true);
		soundOff.SetActive (false);
	}
	
	public void yesButton ()
	{
		Application.Quit ();
	}
	

	/// <summary>
	/// Returns to the main buttons by hiding every top-level panel, clearing all dialog flags and
	/// removing the banners.
	/// </summary>
	public void gotoMainPage ()
	{
		menuBtns.SetActive (true);
		settingDg.SetActive (false);
		levelSelectionDg.SetActive (false);
		helpDg.SetActive (false);
		quitDg.SetActive (false);
		modeSelectionDg.SetActive (false);
		
		isQuit = false;
		isHelp = false;
		isSetting = false;
		isLevelSelection = false;
		isLevelSelection2 = false;
		modeSelection = false;
		

		
		PlayerPrefs.GetInt ("volume", 1);

		admobdemo.Instance.removebanner ();
		AdsManager.Instance.hideBanner (); 
	}
	
	
	public void rewardVideoButton ()
	{
		if (AdsManager.Instance.hasRewardedVideo) {
			// The lambda only raises addreward. The unlock itself happens later in Update through
			// addcar.
			AdsManager.Instance.RewardedVideoAd (() => addreward = true);
		} else {
			noVideoText.enabled = true;
			// Hides the no-video message again after three seconds.
			Invoke ("disable", 3);
		}
	}
	
	void addcar ()
	{
		// "rewarded" holds a single car index, so a new reward replaces the previous one.
		PlayerPrefs.SetInt ("rewarded", carArrayIndex);

		checkCarUnlock ();
	}



	void disable ()
	{
		noVideoText.enabled = false;
	}

	/// <summary>
	/// Cars 1 to 4 each stay locked until levelComplete reaches 5, 10, 13 or 17, or until
	/// "rewarded" holds that car's index. For example, car 2 with levelComplete 9 and nothing
	/// rewarded shows the lock text, hides play and offers the video button. Missing keys read as 0
	/// here. Car 0 and any index above 4 fall to the unlocked branch.
	/// </summary>
	void checkCarUnlock ()
	{
		if (carArrayIndex == 1 && PlayerPrefs.GetInt ("levelComplete", 0) < 5 && PlayerPrefs.GetInt ("rewarded", 0) != 1) {
			lockText.enabled = true;
			lockText.text = "Clear Level 3 Or Watch Video ";
			playBtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("levelComplete", 0) < 10 && carArrayIndex == 2 && PlayerPrefs.GetInt ("rewarded", 0) != 2) {
			lockText.enabled = true;
			lockText.text = "Clear Level 8 Or Watch Video";
			playBtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("levelComplete", 0) < 13 && carArrayIndex == 3 && PlayerPrefs.GetInt ("rewarded", 0) != 3) {
			lockText.enabled = true;
			lockText.text = "Clear Level 11 Or Watch Video";
			playBtn.SetActive (false);
		} else if (PlayerPrefs.GetInt ("levelComplete", 0) < 17 && carArrayIndex == 4 && PlayerPrefs.GetInt ("rewarded", 0) != 4) {
			lockText.enabled = true;
			lockText.text = "Clear Level 15 Or Watch Video";
			playBtn.SetActive (false);
		} else {
			lockText.enabled = false;
			playBtn.SetActive (true);
		}
		// The video button is offered exactly when a lock message is showing.
		videoButton.SetActive (lockText.enabled);
	}
	
	
	public void rightButton ()
	{
		carArrayIndex++;
		
		// Every car is hidden first, so only the car at the new index stays visible.
		foreach (GameObject car in cars) {
			car.SetActive (false);
		}
		
		// Example with five cars: from index 4 the increment gives 5, which is not below
		// cars.Length, so the index wraps to 0.
		if (carArrayIndex < cars.Length) {
			cars [carArrayIndex].SetActive (true);
			
		} else {
			carArrayIndex = 0;
			cars [0].SetActive (true);
			lockText.enabled = false;
			playBtn.SetActive (true);
		}
		
		checkCarUnlock ();
		
		if (carArrayIndex == 0) {

			videoButton.SetActive (false);
		}
		
	}
	
	public void leftButton ()
	{
		
		carArrayIndex--;
		

		foreach (GameObject car in cars) {
			car.SetActive (false);
		}
		
		if (carArrayIndex >= 0) {
			cars [carArrayIndex].SetActive (true);
		} else {
			// Stepping left from index 0 wraps to the last car.
			carArrayIndex = cars.Length - 1;
			cars [carArrayIndex].SetActive (true);
		}
		
		checkCarUnlock ();
		
		if (carArrayIndex == 0) {
			
			videoButton.SetActive (false);
			
		}
		
	}
	
	
	/// <summary>
	/// Every levelN button follows the same order: request the loading ad, show the loading image,
	/// then run loadN by name through Invoke three seconds later.
	/// </summary>
	public void level1_Button ()
	{
		AdsManager.Instance.LevelLoadingAd ();
		loadingImage.SetActive (true);
		
		// The string passed to Invoke must match a loadN method name, or no scene loads.
		Invoke ("load1", 3);
		
	}
	
	public void level2_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		loadingImage.SetActive (true);
		Invoke ("load2", 3);
		
	}
	
	public void level3_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		loadingImage.SetActive (true);
		Invoke ("load3", 3);
		
	}
	
	public void level4_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		loadingImage.SetActive (true);
		Invoke ("load4", 3);
		
	}
	
	public void level5_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load5", 3);
		
	}
	
	public void level6_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load6", 3);
		
	}
	
	public void level7_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load7", 3);
		
	}
	
	public void level8_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load8", 3);
		
	}
	
	public void level9_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load9", 3);
		
	}
	
	public void level10_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load10", 3);
		
	}
	
	
	public void level11_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load11", 3);
		
	}

	public void level12_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load12", 3);
		
	}
	
	public void level13_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load13", 3);
		
	}
	
	public void level14_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load14", 3);
		
	}
	
	public void level15_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load15", 3);
		
	}
	
	public void level16_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load16", 3);
		
	}
	
	public void level17_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load17", 3);
		
	}
	
	public void level18_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load18", 3);
		
	}
	
	public void level19_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		loadingImage.SetActive (true);
		Invoke ("load19", 3);
		
	}
	
	public void level20_Button ()
	{
		
		AdsManager.Instance.LevelLoadingAd ();
		
		Invoke ("load20", 3);
		
		loadingImage.SetActive (true);
	}
	
	
	/// <summary>
	/// Each loadN opens build scene N + 2, so level 1 is scene 3 and level 20 is scene 22.
	/// </summary>
	void load1 ()
	{
		
		Application.LoadLevel (3);
	}
	
	void load2 ()
	{
		
		Application.LoadLevel (4);
	}
	
	void load3 ()
	{
		
		Application.LoadLevel (5);
	}
	
	void load4 ()
	{
		
		Application.LoadLevel (6);
	}
	
	void load5 ()
	{
		
		Application.LoadLevel (7);
	}
	
	void load6 ()
	{
		
		Application.LoadLevel (8);
	}
	
	void load7 ()
	{
		
		Application.LoadLevel (9);
	}
	
	void load8 ()
	{
		
		Application.LoadLevel (10);
	}
	
	void load9 ()
	{
		
		Application.LoadLevel (11);
	}
	
	void load10 ()
	{
		
		Application.LoadLevel (12);
	}
	
	void load11 ()
	{
		
		Application.LoadLevel (13);
	}
	
	void load12 ()
	{
		
		Application.LoadLevel (14);
	}
	
	void load13 ()
	{
		
		Application.LoadLevel (15);
	}
	
	void load14 ()
	{
		
		Application.LoadLevel (16);
	}
	
	void load15 ()
	{
		
		Application.LoadLevel (17);
	}
	
	void load16 ()
	{
		
		Application.LoadLevel (18);
	}
	
	void load17 ()
	{
		
		Application.LoadLevel (19);
	}
	
	void load18 ()
	{
		
		Application.LoadLevel (20);
	}
	
	void load19 ()
	{
		
		Application.LoadLevel (21);
	}
	
	void load20 ()
	{
		
		Application.LoadLevel (22);
	}
	
	public void ExitAd ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.samplegame");
	}
}
