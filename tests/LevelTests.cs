/*
 * Plays whole level sessions in a scene built by Scenes.FirstLevel and checks GameController's
 * countdown, pause, win, quit, scene buttons, car choice and lights, and the crash sound from a
 * box collider. Each test starts with Play.Level, which resets the engine and returns the
 * controller on Main Camera. It then moves time with one-second or zero-length frames and reads
 * results from UI Text objects, GameObject activity and Player.Log. PlayerPrefs values such as
 * Score and Carname are set after Play.Level and before the first frame that should see them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The level session: GameController and Timer in the example's first level.</summary>
public class LevelTests
{
	[Fact]
	public void CountdownShowsMinutesAndSecondsThenTimesUp()
	{
		// Scene index 5 gets the same first-level content, since the builder ignores the index;
		// only the scene number the controller sees differs.
		GameController controller = Play.Level (5);
		PlayerPrefs.SetInt ("Score", 3999);
		// Play.Frames(21, 1) runs Math.Round(21 / 1) = 21 frames of one second each.
		Play.Frames (21, 1);
		Assert.Equal ("1 : 21", Play.Text ("TimerText"));
		Assert.False (controller.GameOverDialoge.activeSelf);
		// Eighty more seconds, 101 in all, run the clock out and open the game-over dialog with
		// the times-up sprite, the stored score and no Next button.
		Play.Frames (80, 1);
		Assert.True (controller.GameOverDialoge.activeSelf);
		Assert.Equal ("TIMES-UP", controller.GameOverImage.GetComponent<Image> ().sprite.name);
		Assert.Equal ("3999", Play.Text ("ScoreGameOver"));
		Assert.False (controller.Nextbutton.activeSelf);
		Assert.Null (controller.GetComponent<SmoothFollow> ());
	}

	[Fact]
	public void PauseStopsClockControlsAndWheelAndResumeBringsThemBack()
	{
		GameController controller = Play.Level ();
		Rotation wheel = Scenes.Make ("Wheel").AddComponent<Rotation> ();
		// A drag at x 100 is on the wheel's right side: while paused it must leave steerAngle at
		// 0, and after resuming it sets 1.
		PointerEventData right = new PointerEventData { position = new Vector2 (100, 0) };
		Play.Frames (3, 1);
		controller.PauseGame ();
		Player.Frame (1);
		// The timer text read one second after pausing must stay unchanged through the ten seconds
		// that follow.
		string shown = Play.Text ("TimerText");
		Play.Frames (10, 1);
		wheel.OnDrag (right);
		Assert.Equal (shown, Play.Text ("TimerText"));
		Assert.False (controller.GameControls.activeSelf);
		Assert.True (controller.PauseDialoge.activeSelf);
		Assert.Equal (0, wheel.steerAngle);

		controller.ResumeGame ();
		Play.Frames (2, 1);
		wheel.OnDrag (right);
		Assert.NotEqual (shown, Play.Text ("TimerText"));
		Assert.True (controller.GameControls.activeSelf);
		Assert.False (controller.PauseDialoge.activeSelf);
		Assert.Equal (1, wheel.steerAngle);
	}

	[Fact]
	public void WinShowsTimeAndScoreRaisesLevelsAndShowsNextBelowScene11()
	{
		GameController controller = Play.Level ();
		Play.Frames (7, 1);
		// GameOverMessage(1) is the win path: time and score are shown, levels is raised to 2 from
		// scene 2, and the win clip plays on Main Camera.
		controller.GameOverMessage (1);
		Assert.True (controller.GameOverDialoge.activeSelf);
		Assert.Equal ("5 Sec", Play.Text ("TimeGameOver"));
		Assert.Equal ("1000", Play.Text ("ScoreGameOver"));
		Assert.Equal (2, PlayerPrefs.GetInt ("levels"));
		Assert.True (controller.Nextbutton.activeSelf);
		Assert.Contains ("Main Camera PlayOneShot win", Player.Log);

		// At scene 11 the win must leave the Next button hidden.
		controller = Play.Level (11);
		PlayerPrefs.SetInt ("Score", 1000);
		Play.Frames (1, 1);
		controller.GameOverMessage (1);
		Assert.Equal ("11999", Play.Text ("ScoreGameOver"));
		Assert.False (controller.Nextbutton.activeSelf);
	}

	[Fact]
	public void QuitShowsGameOverWithoutNextAndTheCameraStopsFollowing()
	{
		GameController controller = Play.Level ();
		Play.Frames (1, 1);
		// GameOverMessage(2) is the quit path: the plain GameOver sprite and no Next button.
		controller.GameOverMessage (2);
		Vector3 camera = controller.transform.position;
		// Moving the dumper after quitting checks that the camera no longer follows it and stays
		// where it was.
		GameObject.Find ("Dumper").transform.position = new Vector3 (0, 0, 30);
		Play.Frames (2, 1);
		Assert.Same (controller.GameOver, controller.GameOverImage.GetComponent<Image> ().sprite);
		Assert.False (controller.Nextbutton.activeSelf);
		Assert.Equal (camera, controller.transform.position);
	}

	[Fact]
	public void RestartNextAndMainMenuLoadTheirScenesWithTimeRunning()
	{
		Play.Level (3);
		// Each pair is a button and the scene it must load; every load builds fresh first-level
		// content, so the controller is found again on each pass.
		var buttons = new (System.Action<GameController> click, int scene)[] {
			(c => c.RestartGame (), 3), (c => c.NextButton (), 4), (c => c.MainMenuButton (), 0) };
		foreach (var button in buttons) {
			GameController controller = Play.Find<GameController> ("Main Camera");
			Play.Frames (1, 1);
			// Pausing before each click checks that the button sets the time scale back to 1 as it
			// loads.
			controller.PauseGame ();
			button.click (controller);
			// A zero-length frame lets the requested load take place without moving the clock.
			Player.Frame (0);
			Assert.Equal (button.scene, Application.loadedLevel);
			Assert.Equal (1, Time.timeScale);
		}
	}

	[Fact]
	public void SelectedCarIsShownAndLightsSwapWithTheScenesLights()
	{
		GameController controller = Play.Level ();
		// Carname must be set before the first frame; Bus2 is expected to select the second entry
		// of Cars.
		PlayerPrefs.SetString ("Carname", "Bus2");
		Play.Frames (1, 1);
		Light headlight = controller.Cars[1].GetComponentsInChildren<Light> ()[0];
		Assert.False (controller.Cars[0].activeSelf);
		Assert.True (controller.Cars[1].activeSelf);

		// The first toggle turns the car's headlight on and removes the scene's Lights object; the
		// second toggle restores both.
		controller.OnandOffLights ();
		Assert.True (headlight.enabled);
		Assert.Null (GameObject.Find ("Lights"));
		controller.OnandOffLights ();
		Assert.False (headlight.enabled);
		Assert.NotNull (GameObject.Find ("Lights"));
	}

	[Fact]
	public void BoxHittingAnUntaggedColliderPlaysTheCrashSound()
	{
		Play.Level ();
		GameObject dumper = GameObject.Find ("Dumper");
		CenterOfmass centre = dumper.AddComponent<CenterOfmass> ();
		centre.com = Scenes.Make ("COM", dumper.transform).transform;
		// After one frame the rigidbody's centerOfMass must equal com's local offset of (0, -1,
		// 0).
		centre.com.localPosition = new Vector3 (0, -1, 0);
		Collider box = Scenes.Make ("Bumper", dumper.transform).AddComponent<Collider> ();
		box.tag = "Box";
		Play.Frames (1, 1);
		Assert.Equal (new Vector3 (0, -1, 0), dumper.GetComponent<Rigidbody> ().centerOfMass);

		Collider spot = Play.Find<Collider> ("DumperParking");
		// Hitting the parking spot's collider is not a crash; only the untagged wall below plays
		// the crash clip.
		dumper.SendMessage ("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { thisCollider = box, otherCollider = spot } } });
		Assert.DoesNotContain ("Main Camera PlayOneShot crash", Player.Log);
		Collider wall = Scenes.Make ("Wall").AddComponent<Collider> ();
		dumper.SendMessage ("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { thisCollider = box, otherCollider = wall } } });
		Assert.Contains ("Main Camera PlayOneShot crash", Player.Log);
	}
}
