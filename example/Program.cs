// The engine's part, since Unity cannot run here: builds the objects each scene would hold, with
// the scripts' fields set as the scene sets them, then plays the menu, level selection and the
// first level as a player would.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is what Main hands to Player.Scenes, so it runs at the end of the frame in which LoadLevel
/// was asked; an index other than 0, 1 or 2 builds nothing.
/// </summary>
public static class Scenes
{
	public static void Build(int level)
	{
		if (level == 0) Menu ();
		if (level == 1) LevelSelection ();
		if (level == 2) FirstLevel ();
	}

	/// <summary>
	/// The GameObject constructor registers the object with Player.objects, so GameObject.Find can
	/// reach it by name, but only while it and every parent are active.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// The component gets a fresh object of its own, so it takes that object's name and transform.
	/// </summary>
	static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>The camera looks along z at six buttons 10 apart on x, each an 8 x 8 collider.</summary>
	public static void Menu()
	{
		GameObject camera = Make ("Main Camera");
		camera.AddComponent<AudioSource> ();
		MainMenuScene menu = camera.AddComponent<MainMenuScene> ();
		menu.ControllerCamera = camera.AddComponent<Camera> ();
		menu.spriterenderer = Make<Image> ("Splash");
		menu.ExitDialoge = Make ("ExitDialoge", null, false);
		menu.Mainmenu = Make ("Mainmenu", null, false);
		string[] buttons = { "Play", "exit", "Yes", "No", "MoreApps", "Garage" };
		for (int i = 0; i < buttons.Length; i++) {
			// Each button is a child of Mainmenu, which starts inactive, so Find and raycasts
			// reach the buttons only once Mainmenu is active.
			Collider button = Make<Collider> (buttons[i], menu.Mainmenu.transform);
			// Play's box is at x 0, exit's at 10 and so on up to Garage at 50, each spanning 8 on
			// x and y and 1 on z around z 10. The 2-unit gaps mean a ray along z through one
			// button's centre hits only that button.
			button.transform.localPosition = new Vector3 (i * 10, 0, 10);
			button.transform.localScale = new Vector3 (8, 8, 1);
		}
	}

	public static void LevelSelection()
	{
		GameObject selection = Make ("LevelSelection");
		selection.AddComponent<AudioSource> ();
		LevelSelectionScript script = selection.AddComponent<LevelSelectionScript> ();
		script.locks = new Transform[10];
		for (int i = 0; i < script.locks.Length; i++) {
			script.locks[i] = Make ("Lock" + i, null, false).transform;
		}
		script.Loading = Make ("Loading", null, false);
		script.BackButton = Make ("Back");
	}

	/// <summary>
	/// The dumper drives along z from the origin to its parking spot at z 40; the excavator's bucket
	/// loads at the dirt and empties onto the dumper's load collider.
	/// </summary>
	public static void FirstLevel()
	{
		GameObject camera = Make ("Main Camera");
		camera.AddComponent<Camera> ();
		GameController controller = camera.AddComponent<GameController> ();
		GameManager manager = camera.AddComponent<GameManager> ();
		SmoothFollow follow = camera.AddComponent<SmoothFollow> ();
		Make ("Lights");
		Make<Text> ("TimerText");
		controller.PauseButton = Make<Button> ("PauseButton").gameObject;
		controller.PauseDialoge = Make ("PauseDialoge", null, false);
		controller.GameControls = Make ("GameControls");
		controller.GameOverDialoge = Make ("GameOverDialoge", null, false);
		controller.TimeGameOver = Make<Text> ("TimeGameOver", controller.GameOverDialoge.transform).gameObject;
		controller.ScoreGameOver = Make<Text> ("ScoreGameOver", controller.GameOverDialoge.transform).gameObject;
		controller.GameOverImage = Make<Image> ("GameOverImage", controller.GameOverDialoge.transform).gameObject;
		controller.Nextbutton = Make ("Next", controller.GameOverDialoge.transform, false);
		controller.GameOver = new Sprite { name = "GameOver" };
		controller.Lights = Make<Button> ("LightsButton");
		controller.Cars = new[] { Make ("Bus1"), Make ("Bus2") };
		foreach (GameObject car in controller.Cars) {
			// Each bus gets a headlight that starts disabled.
			Make<Light> ("Headlight", car.transform).enabled = false;
		}

		GameObject dumper = Make ("Dumper");
		dumper.AddComponent<Rigidbody> ();
		dumper.AddComponent<AudioSource> ();
		dumper.AddComponent<Parking> ().parkingimage = Make<Image> ("DumperParkingRing", null, false);
		Make<Collider> ("DumperDirt", dumper.transform).tag = "DumperDirt";
		Transform pile = Make ("DirtInDumper", dumper.transform, false).transform;
		// The pile starts with a y scale of 0.001.
		pile.localScale = new Vector3 (1, 0.001f, 1);

		GameObject excavator = Make ("Excavator");
		excavator.transform.position = new Vector3 (10, 0, 40);
		excavator.AddComponent<Rigidbody> ();
		excavator.AddComponent<AudioSource> ();
		Scoob bucket = Make<Scoob> ("Bucket", excavator.transform);
		bucket.sandinhand = Make ("SandInHand", bucket.transform, false);
		bucket.dirtinhand = Make ("DirtInHand", bucket.transform, false);
		bucket.SandStorm = Make ("SandStorm", bucket.transform, false);
		bucket.dirtinDumper = pile;
		// This is the number of loads that Main's loop delivers.
		bucket.totaltimes = 2;
		bucket.gameover = true;

		Collider spot = Make<Collider> ("DumperParking");
		spot.tag = "parking";
		// The spot spans x -3..3 and z 37..43, so the dumper stops at z 40, inside it, on the same
		// x.
		spot.transform.position = new Vector3 (0, -1, 40);
		spot.transform.localScale = new Vector3 (6, 1, 6);
		Make<Collider> ("Dirt").tag = "Dirt";

		manager.Dumper = dumper;
		manager.Excuvator = excavator;
		manager.DumperControls = Make ("DumperControls", controller.GameControls.transform);
		manager.ExcuvatorControls = Make ("ExcavatorControls", controller.GameControls.transform, false);
		manager.dumperparking = spot.gameObject;
		manager.excuvatorparking = Make ("ExcavatorParking", null, false);
		manager.Targets = new[] { excavator.transform, dumper.transform };
		manager.arrows = new[] { Make ("ExcavatorArrow"), Make ("DumperArrow", null, false) };
		follow.SetTarget (dumper.transform);
	}
}

public static class Program
{
	/// <summary>
	/// This gives about ten frames per simulated second; because 0.1f is not exact, the float sum
	/// decides whether the last frame runs.
	/// </summary>
	static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f) {
			Player.Frame (0.1f);
		}
	}

	public static int Main()
	{
		// Every load logs the scene index, then builds that scene's objects.
		Player.Scenes = level => {
			Console.WriteLine ("scene " + level + " loaded");
			Scenes.Build (level);
		};
		// LoadLevel only marks the level as pending, so the zero-length frame that follows is what
		// builds scene 0.
		Application.LoadLevel (0);
		Player.Frame (0);
		Frames (2.2f);

		// The camera sits at the origin, looking along z. The ray starts at Play's x and y (0, 0)
		// and enters its box at z 9.5.
		Player.mousePosition = GameObject.Find ("Play").transform.position;
		// The frame clears mouseDown, so the click lasts exactly one frame.
		Player.mouseDown = true;
		Frames (0.2f);

		LevelSelectionScript selection = GameObject.Find ("LevelSelection").GetComponent<LevelSelectionScript> ();
		selection.CheckLevelIslocked (0);
		selection.selectLevel ();
		Frames (2.7f);

		Transform dumper = GameObject.Find ("Dumper").transform;
		// The dumper moves 1 unit every 0.05 s until z reaches 40, then holds there. The loop ends
		// only when Parking reports parked.
		while (!dumper.GetComponent<Parking> ().parked) {
			if (dumper.position.z < 40) {
				dumper.position = dumper.position + new Vector3 (0, 0, 1);
			}
			Player.Frame (0.05f);
		}
		GameObject bucket = GameObject.Find ("Bucket");
		for (int load = 0; load < 2; load++) {
			// SendMessage calls Scoob's one-argument OnTriggerEnter. Each pass touches the dirt
			// and then the dumper's load collider.
			bucket.SendMessage ("OnTriggerEnter", GameObject.Find ("Dirt").GetComponent<Collider> ());
			Player.Frame (0.5f);
			bucket.SendMessage ("OnTriggerEnter", GameObject.Find ("DumperDirt").GetComponent<Collider> ());
			Player.Frame (0.5f);
		}
		Console.WriteLine ("win: time " + GameObject.Find ("TimeGameOver").GetComponent<Text> ().text
			+ ", score " + GameObject.Find ("ScoreGameOver").GetComponent<Text> ().text);
		return 0;
	}
}
