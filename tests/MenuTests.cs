/*
 * Drives the menu scenes from Play.Load: the splash and main menu in scene 0, level selection in
 * scene 1, the tutorial in scene 12, the persistent music object, and the ad calls on Android.
 * Clicks go through Play.Click, which moves the mouse onto a named object and presses it for one
 * 0.1-second frame. Outcomes are read from Application.loadedLevel, GameObject.Find and the call
 * lines collected in Player.Log. Timings are checked from both sides, once just before and once
 * just after, so each test pins the delay a screen waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	[Fact]
	public void FirstStartStoresBus1AndPlayLoadsLevelSelectionAfterSplash()
	{
		Play.Load (0);
		// Frames(1.5f) is 15 frames of 0.1 s: the car name is stored by then, yet the Play button
		// is still absent behind the splash.
		Play.Frames (1.5f);
		Assert.Equal ("Bus1", PlayerPrefs.GetString ("Carname"));
		Assert.Null (GameObject.Find ("Play"));
		// Six more frames, 2.1 s in all, bring Play up.
		Play.Frames (0.6f);
		Play.Click ("Play");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void ExitDialogBlocksPlayUntilNoAndTheLinksOpen()
	{
		Play.Load (0);
		Play.Frames (2.1f);
		// While the exit dialog is open, Play and MoreApps do nothing: the scene stays 0 and no
		// URL is opened.
		Play.Click ("exit");
		Assert.NotNull (GameObject.Find ("ExitDialoge"));
		Play.Click ("Play");
		Play.Click ("MoreApps");
		Assert.Equal (0, Application.loadedLevel);
		Assert.DoesNotContain (Player.Log, line => line.StartsWith ("Application.OpenURL"));
		Play.Click ("No");
		Assert.Null (GameObject.Find ("ExitDialoge"));
		// Yes is seen only as the logged Application.Quit call, so the scene keeps running and its
		// links can still be tried.
		Play.Click ("Yes");
		Assert.Contains ("Application.Quit", Player.Log);
		Play.Click ("MoreApps");
		Play.Find<MainMenuScene> ("Main Camera").Button_Rateus ();
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio", Player.Log);
		Assert.Contains ("Application.OpenURL market://details?id=com.example.construction.crane", Player.Log);

		Play.Click ("Play");
		// This second visit to scene 0 passes two frames with no time, so the splash cannot have
		// timed out, yet it must be gone and Play must work at once. Play.Load resets
		// MainMenuScene.IsgameStarted, but this plain LoadLevel does not.
		Application.LoadLevel (0);
		Player.Frame (0);
		Player.Frame (0);
		Assert.Null (GameObject.Find ("Splash"));
		Play.Click ("Play");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectionUnlocksOneLevelAndLoadsOnlyUnlockedOnes()
	{
		Play.Load (1);
		Player.Frame (0);
		LevelSelectionScript selection = Play.Find<LevelSelectionScript> ("LevelSelection");
		// A fresh start leaves only the first level unlocked.
		Assert.False (selection.locks[0].gameObject.activeSelf);
		Assert.True (selection.locks.Skip (1).All (l => l.gameObject.activeSelf));
		// Choosing a locked level and then selecting it neither shows Loading nor leaves scene 1.
		selection.CheckLevelIslocked (1);
		selection.selectLevel ();
		Play.Frames (3);
		Assert.Null (GameObject.Find ("Loading"));
		Assert.Equal (1, Application.loadedLevel);

		selection.CheckLevelIslocked (0);
		selection.selectLevel ();
		Assert.NotNull (GameObject.Find ("Loading"));
		// Level index 0 loads scene 2, and the load comes between 2.4 and 2.6 seconds after
		// selecting.
		Play.Frames (2.4f);
		Assert.Equal (1, Application.loadedLevel);
		Play.Frames (0.2f);
		Assert.Equal (2, Application.loadedLevel);

		Play.Load (1);
		Player.Frame (0);
		Play.Find<LevelSelectionScript> ("LevelSelection").backButton ();
		Player.Frame (0);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void TutorialWalksTheControlsInOrderThenReturnsToTheMenu()
	{
		// The tutorial scene is built empty and filled by hand with one arrow and one control per
		// step; only the first arrow starts active.
		Play.Load (12, n => { });
		Help help = Scenes.Make ("Help").AddComponent<Help> ();
		help.renderImage = Scenes.Make ("HelpImage").AddComponent<Image> ();
		help.Images = new Sprite[6];
		help.arrows = new GameObject[6];
		help.Buttons = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			help.Images[i] = new Sprite { name = "Help" + i };
			help.arrows[i] = Scenes.Make ("Arrow" + i, null, i == 0);
		}
		GameObject views = help.Buttons[0] = Scenes.Make ("CameraButton");
		views.AddComponent<Button> ();
		views.AddComponent<CameraScript> ().pivot = Scenes.Make ("Pivot").transform;
		views.GetComponent<CameraScript> ().totalcameras = new[] { Scenes.Make ("Outside").AddComponent<Camera> (), Scenes.Make ("Inside").AddComponent<Camera> () };
		Engine throttle = Scenes.Make ("Throttle").AddComponent<Engine> ();
		throttle.scrollerbar = throttle.gameObject.AddComponent<Scrollbar> ();
		// No vehicle to drive here: only the lever's drag matters to the tutorial.
		throttle.enabled = false;
		help.Buttons[1] = throttle.gameObject;
		for (int i = 2; i < 6; i++) {
			// Step 2 gets the body lever, and steps 3 to 5 get arm levers.
			help.Buttons[i] = VehicleTests.Lever (i == 2).gameObject;
		}
		// All lever controls start non-interactable; by the end the last one must be
		// non-interactable again.
		foreach (GameObject button in help.Buttons.Skip (1)) {
			button.GetComponent<Scrollbar> ().interactable = false;
		}
		Player.Frame (0.1f);
		// After 0.1 s the first arrow is being tweened.
		Assert.NotNull (help.arrows[0].GetComponent<iTween> ());
		PointerEventData pointer = new PointerEventData ();
		// These drags come before any step reaches the levers and must not move the tutorial on;
		// the loop below still finds each image in turn.
		for (int step = 5; step > 0; step--) {
			help.Buttons[step].GetComponent<Scrollbar> ().value = 0.05f;
			help.Buttons[step].GetComponent<IDragHandler> ().OnDrag (pointer);
		}
		// Five taps take the camera button through its four angles and the camera swap, which
		// completes step 0.
		for (int tap = 0; tap < 5; tap++) {
			help.Buttons[0].GetComponent<CameraScript> ().UpdateAngles ();
		}
		for (int step = 1; step < 6; step++) {
			Player.Frame (0.1f);
			Assert.Same (help.Images[step], help.renderImage.sprite);
			Assert.True (help.arrows[step].activeSelf);
			Assert.False (help.arrows[step - 1].activeSelf);
			Player.Frame (0.1f);
			// Each lever step is completed by a pull to one end and then to the other.
			foreach (float value in new[] { 0.05f, 0.99f }) {
				help.Buttons[step].GetComponent<Scrollbar> ().value = value;
				help.Buttons[step].GetComponent<IDragHandler> ().OnDrag (pointer);
			}
		}
		Player.Frame (0.1f);
		Assert.False (help.arrows[5].activeSelf);
		Assert.False (help.Buttons[5].GetComponent<Scrollbar> ().interactable);
		// After the last step the menu is loaded between 0.8 and 1.1 seconds later.
		Play.Frames (0.8f);
		Assert.Equal (12, Application.loadedLevel);
		Play.Frames (0.3f);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void MenuMusicKeepsOneCopyOutsideTheLevels()
	{
		// The builder adds a fresh Music object with Forever on every load. A single, unchanged
		// survivor in scenes 1, 12 and 0 therefore shows that the first copy is kept and later
		// ones are dropped, and in level scene 2 none may remain.
		Play.Load (0, n => Scenes.Make ("Music").AddComponent<Forever> ());
		Player.Frame (0);
		Object music = Object.FindObjectOfType (typeof(Forever));
		foreach (int level in new[] { 1, 12, 0 }) {
			Application.LoadLevel (level);
			Player.Frame (0);
			Player.Frame (0);
			Assert.Same (music, Assert.Single (Object.FindObjectsOfType (typeof(Forever))));
		}
		Application.LoadLevel (2);
		Player.Frame (0);
		Player.Frame (0);
		Assert.Empty (Object.FindObjectsOfType (typeof(Forever)));
	}

	/// <summary>
	/// Counts exact matches of a call line in Player.Log, so repeated requests show up as higher
	/// counts.
	/// </summary>
	static int Asked(string call)
	{
		return Player.Log.Count (line => line == call);
	}

	[Fact]
	public void AndroidAsksTheAdServicesAndAlternatesThem()
	{
		Play.Load (0);
		// Set after Play.Load, which starts with Player.Reset.
		Player.platform = RuntimePlatform.Android;
		Play.Frames (2.1f);
		// After the splash, each of the four ad calls is made once.
		Assert.Equal (1, Asked ("AdmobAd.LoadBannerAd SMART_BANNER BOTTOM_CENTER"));
		Assert.Equal (1, Asked ("AdColony.Configure 1.0 YOUR_ADCOLONY_APP_ID"));
		Assert.Equal (1, Asked ("Chartboost.cacheInterstitial"));
		Assert.Equal (1, Asked ("Advertisement.Show"));
		// Menu reloads alternate: the first reload shows the video ad, and the next one shows
		// Advertisement again.
		Application.LoadLevel (0);
		Play.Frames (0.2f);
		Assert.Equal (1, Asked ("AdColony.ShowVideoAd YOUR_ADCOLONY_ZONE_ID"));
		Application.LoadLevel (0);
		Play.Frames (0.2f);
		Assert.Equal (2, Asked ("Advertisement.Show"));

		GameController controller = Play.Level ();
		Player.platform = RuntimePlatform.Android;
		Player.Frame (0);
		// Entering a level asks for the audio ad once, and winning loads one interstitial.
		Assert.Equal (1, Asked ("AdController.loadAudioAd"));
		controller.GameOverMessage (1);
		Assert.Equal (1, Asked ("AdmobAd.LoadInterstitialAd False"));

		// Two toggles in scene 2 add one interstitial load.
		AdsTest.Toggle_ads ();
		AdsTest.Toggle_ads ();
		Assert.Equal (2, Asked ("AdmobAd.LoadInterstitialAd False"));
		Application.LoadLevel (3);
		Player.Frame (0);
		// In scene 3, two toggles add one loadAd, and after ResetToggles the next toggle loads
		// again.
		AdsTest.Toggle_ads ();
		AdsTest.Toggle_ads ();
		Assert.Equal (1, Asked ("AdController.loadAd"));
		AdsTest.ResetToggles ();
		AdsTest.Toggle_ads ();
		Assert.Equal (2, Asked ("AdController.loadAd"));
		Application.LoadLevel (4);
		Player.Frame (0);
		// In scene 4 a single toggle loads an interstitial.
		AdsTest.Toggle_ads ();
		Assert.Equal (3, Asked ("AdmobAd.LoadInterstitialAd False"));
	}
}
