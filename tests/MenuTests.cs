/*
 * Plays the menu scene through Scene and checks what its script shows, saves and loads. Open
 * starts a fresh run, its key=value args setting static flags or saved prefs, and keeps the script
 * as a menuController to reach its fields. The log keeps all output of one test, across its runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using EVP;

public class MenuTests : SceneTest
{
	Scene scene;
	menuController menu;

	void Open (params string[] args)
	{
		scene = new Scene ("menu", args);
		menu = (menuController)scene.script;
	}

	GameObject[] Dialogs ()
	{
		return new[] { menu.settingDg, menu.helpDg, menu.quitDg, menu.levelSelectionDg, menu.modeSelectionDg };
	}

	/// <summary>
	/// Uses activeInHierarchy because LoadMenu parents the pages under levelSelectionDg, so a page
	/// counts as shown only while that dialog is active too.
	/// </summary>
	bool[] Pages ()
	{
		return new[] { menu.levelSelectionDg1, menu.levelSelectionDg2, menu.levelSelectionDg3 }.Select (p => p.activeInHierarchy).ToArray ();
	}

	[Fact]
	public void StartShowsTheMainPageFromSavedSettings ()
	{
		// Scene does not reset these statics, so they start at values that Start is expected to
		// change.
		Time.timeScale = 0;
		Screen.sleepTimeout = 0;
		AudioListener.volume = 1;
		// rewarded=2 parses to an int pref, which Start is expected to delete.
		Open ("rewarded=2");
		Assert.True (menu.menuBtns.activeSelf);
		Assert.All (Dialogs ().Append (menu.videoButton), o => Assert.False (o.activeSelf));
		Assert.Equal (0, AudioListener.volume);
		Assert.False (menu.soundOn.activeSelf);
		Assert.True (menu.soundOff.activeSelf);
		// With no mode pref the check sits at x 315, where buttonsControl puts it; mode=tilt moves
		// it to 210.
		Assert.Equal (new Vector3 (315, -45, 0), menu.check.rectTransform.localPosition);
		Assert.False (PlayerPrefs.saved.ContainsKey ("rewarded"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.EndsWith ("hides the banner", log.ToString ().Trim ());

		Open ("volume=1", "mode=tilt");
		Assert.Equal (1, AudioListener.volume);
		Assert.True (menu.soundOn.activeSelf);
		Assert.False (menu.soundOff.activeSelf);
		Assert.Equal (new Vector3 (210, -45, 0), menu.check.rectTransform.localPosition);

		// Lock button N stays active while levelComplete <= N + 1; with levelComplete=5,
		// lockButton2 and lockButton3 hide and lockButton4 up to lockButton20 stay.
		for (int levelComplete = 2; levelComplete <= 22; levelComplete++) {
			Open ("levelComplete=" + levelComplete);
			for (int n = 2; n <= 20; n++) {
				GameObject lockButton = (GameObject)typeof (menuController).GetField ("lockButton" + n).GetValue (menu);
				Assert.Equal (levelComplete <= n + 1, lockButton.activeSelf);
			}
		}
	}

	[Fact]
	public void BackFromALevelOpensLevelSelection ()
	{
		Open ("isnext=true", "selectedCar=3");
		Assert.Equal (new[] { true, false, false }, Pages ());
		Assert.False (menu.menuBtns.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("selectedCar", -1));
		Assert.False (myPlayController.isnext);
		Assert.True (log.ToString ().LastIndexOf ("shows the banner") > log.ToString ().LastIndexOf ("hides the banner"));
	}

	[Fact]
	public void CarChoiceWrapsAndShowsTheLock ()
	{
		Open ();
		// From car 0, leftButton wraps round to the last of the five cars.
		scene.Play ("leftButton");
		Assert.Equal (menu.cars [4], Assert.Single (menu.cars, c => c.activeSelf));
		Assert.True (menu.lockText.enabled);
		Assert.Equal ("Clear Level 15 Or Watch Video", menu.lockText.text);
		Assert.False (menu.playBtn.activeSelf);

		scene.Play ("rightButton");
		Assert.Equal (menu.cars [0], Assert.Single (menu.cars, c => c.activeSelf));
		Assert.False (menu.lockText.enabled);
		Assert.True (menu.playBtn.activeSelf);
	}

	[Fact]
	public void EachCarUnlocksAtItsProgress ()
	{
		// The levelComplete each car needs; car n is reached by pressing rightButton n times, and
		// one level less keeps playBtn hidden.
		int[] unlockedAt = { 0, 5, 10, 13, 17 };
		for (int car = 1; car < unlockedAt.Length; car++) {
			Open ("levelComplete=" + (unlockedAt [car] - 1));
			scene.Play (Enumerable.Repeat ("rightButton", car).ToArray ());
			Assert.False (menu.playBtn.activeSelf);
			Open ("levelComplete=" + unlockedAt [car]);
			scene.Play (Enumerable.Repeat ("rightButton", car).ToArray ());
			Assert.True (menu.playBtn.activeSelf);
		}
	}

	[Fact]
	public void VideoUnlocksTheShownCarOrSaysNoneCanBeHad ()
	{
		Open ();
		// With no progress car 2 is locked, and the reward saves its index 2 as rewarded.
		scene.Play ("rightButton", "rightButton");
		Assert.True (menu.videoButton.activeSelf);
		scene.Play ("rewardVideoButton");
		Assert.Equal (2, PlayerPrefs.GetInt ("rewarded"));
		Assert.True (menu.playBtn.activeSelf);
		Assert.False (menu.lockText.enabled);
		Assert.False (menu.videoButton.activeSelf);

		scene.Play ("rightButton");
		// Set after Open, since each new Scene replaces AdsManager.Instance with one that has a
		// video.
		AdsManager.Instance.hasRewardedVideo = false;
		scene.Play ("rewardVideoButton", "wait:2.5");
		Assert.True (menu.noVideoText.enabled);
		Assert.False (menu.playBtn.activeSelf);
		// The no-video text is still shown 2.5 s after the press and gone one second later.
		scene.Play ("wait:1");
		Assert.False (menu.noVideoText.enabled);
	}

	[Fact]
	public void PlayCareerAndLevelPages ()
	{
		Open ("levelComplete=5");
		scene.Play ("playButton");
		Assert.True (menu.modeSelectionDg.activeSelf);
		Assert.False (menu.menuBtns.activeSelf);

		// levelComplete=5 unlocks car 1, so the career button saves it as selectedCar.
		scene.Play ("rightButton", "careerButton");
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar"));
		Assert.Equal (new[] { true, false, false }, Pages ());
		scene.Play ("nextSL");
		Assert.Equal (new[] { false, true, false }, Pages ());
		scene.Play ("nextSL1");
		Assert.Equal (new[] { false, false, true }, Pages ());
		scene.Play ("backSL1");
		Assert.Equal (new[] { false, true, false }, Pages ());
		scene.Play ("backSL");
		Assert.Equal (new[] { true, false, false }, Pages ());
	}

	[Fact]
	public void LevelButtonsLoadTheirSceneAfterThreeSeconds ()
	{
		Open ();
		// The press shows the loading image and the ad at once, but the scene is still not loaded
		// 2.5 s later.
		scene.Play ("level1_Button", "wait:2.5");
		Assert.True (menu.loadingImage.activeSelf);
		Assert.Contains ("level-loading ad", log.ToString ());
		Assert.Equal (-1, Application.loadedLevel);
		for (int n = 1; n <= 20; n++) {
			scene.Play ("level" + n + "_Button", "wait:3");
			// Level n loads scene index n + 2, so level1 gives 3 and level20 gives 22.
			Assert.Equal (n + 2, Application.loadedLevel);
		}
	}

	[Fact]
	public void FreeFlightLoadsAtOnceWithItsAdOnlyOnce ()
	{
		Open ("levelComplete=5");
		scene.Play ("rightButton", "freeFlightButton");
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar"));
		Assert.True (menu.loadingImage.activeSelf);
		Assert.Equal (2, Application.loadedLevel);

		Open ();
		scene.Play ("freeFlightButton");
		// The log keeps both runs, so one match means the two free-flight presses made a single
		// level-loading ad between them.
		Assert.Single (Regex.Matches (log.ToString (), "level-loading ad"));
	}

	[Fact]
	public void SettingsSaveControlModeAndSound ()
	{
		Open ();
		scene.Play ("settingButton");
		Assert.True (menu.settingDg.activeSelf);
		scene.Play ("helpButton");
		Assert.True (menu.helpDg.activeSelf);

		scene.Play ("tiltControl");
		Assert.Equal ("tilt", PlayerPrefs.GetString ("mode"));
		Assert.Equal ("false", PlayerPrefs.GetString ("firstTimePlay"));
		Assert.Equal (new Vector3 (210, -45, 0), menu.check.rectTransform.localPosition);
		scene.Play ("buttonsControl");
		Assert.Equal ("buttons", PlayerPrefs.GetString ("mode"));
		Assert.Equal (new Vector3 (315, -45, 0), menu.check.rectTransform.localPosition);

		// soundOff is what shows while muted, so pressing soundOffButton turns sound on and saves
		// volume 1.
		scene.Play ("soundOffButton");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("volume"));
		Assert.True (menu.soundOn.activeSelf);
		scene.Play ("soundOnButton");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("volume", 1));
		Assert.True (menu.soundOff.activeSelf);
	}

	[Fact]
	public void EscapeStepsBackAndTogglesTheQuitDialog ()
	{
		Open ();
		// Escape from the second level page goes back to mode selection, not to the first page.
		scene.Play ("careerButton", "nextSL", "Escape");
		Assert.True (menu.modeSelectionDg.activeSelf);
		Assert.False (menu.levelSelectionDg.activeSelf);
		scene.Play ("Escape");
		Assert.True (menu.menuBtns.activeSelf);
		Assert.All (Dialogs (), d => Assert.False (d.activeSelf));

		scene.Play ("settingButton", "helpButton", "Escape");
		Assert.All (Dialogs (), d => Assert.False (d.activeSelf));

		// With no dialog open, Escape opens the quit dialog and its ad; a second Escape closes it.
		scene.Play ("Escape");
		Assert.True (menu.quitDg.activeSelf);
		Assert.False (menu.menuBtns.activeSelf);
		Assert.Contains ("quit ad", log.ToString ());
		scene.Play ("Escape");
		Assert.False (menu.quitDg.activeSelf);
		Assert.True (menu.menuBtns.activeSelf);

		scene.Play ("settingButton", "helpButton", "gotoMainPage", "Escape");
		Assert.True (menu.quitDg.activeSelf);
		Assert.False (menu.settingDg.activeSelf || menu.helpDg.activeSelf);
	}

	[Fact]
	public void LeaveQuitsOrOpensTheStore ()
	{
		Open ();
		scene.Play ("exit");
		Assert.True (menu.quitDg.activeSelf);
		Assert.False (menu.menuBtns.activeSelf);
		Assert.Contains ("AdsManager: shows the banner", log.ToString ());
		Assert.Contains ("quit ad", log.ToString ());

		scene.Play ("yesButton", "moreButton", "ExitAd");
		Assert.Contains ("Application: quits", log.ToString ());
		Assert.Contains ("opens https://play.google.com/store/apps/developer?id=Example+Studio", log.ToString ());
		Assert.Contains ("opens https://play.google.com/store/apps/details?id=com.example.samplegame", log.ToString ());
	}
}
