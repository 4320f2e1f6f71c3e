/*
 * Adds single scripts such as Engine, Scroller, CameraScript and the parking scripts to objects of
 * the first-level scene or to new objects from Scenes.Make. It then feeds them drags, trigger and
 * collision messages, and timed frames. Levers are Scrollbars: a test sets the value and calls
 * OnDrag with one shared empty PointerEventData, so the script reads its input from the bar.
 * Parking checks assert just before and just after the stay time, then follow the hand-over
 * between dumper, excavator and mixer. Lever is also used by the tutorial test.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The vehicles' and tasks' scripts on their objects in the example's first level.</summary>
public class VehicleTests
{
	/// <summary>
	/// Shared and never positioned; the steering tests that need a position build their own events.
	/// </summary>
	static readonly PointerEventData pointer = new PointerEventData ();

	static Collider Collider(string name)
	{
		return Play.Find<Collider> (name);
	}

	[Fact]
	public void ThrottleDrivesTheRearWheelsAndTheWheelSteersTheFrontOnes()
	{
		Play.Level ();
		// The throttle is built outside the scene with four wheels on the dumper: 0 and 1 are
		// steered, and 2 and 3 are driven.
		Engine engine = Scenes.Make ("Throttle").AddComponent<Engine> ();
		Scrollbar lever = engine.scrollerbar = engine.gameObject.AddComponent<Scrollbar> ();
		lever.value = 0.5f;
		engine.Wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			engine.Wheels[i] = Scenes.Make ("Wheel" + i, GameObject.Find ("Dumper").transform).AddComponent<WheelCollider> ();
		}
		engine.tyres = new Transform[0];
		// Only the two front wheels get disks to turn, and no tyres are given.
		engine.wheeldisks = new[] { engine.Wheels[0].transform, engine.Wheels[1].transform };
		engine.audiosource = Play.Find<AudioSource> ("Dumper");
		engine.enginepower = 100;
		engine.rotation = Scenes.Make ("SteeringWheel").AddComponent<Rotation> ();
		Player.Frame (0.1f);

		// Below the centre the rear wheels get enginepower, 100 each, at the centre they keep it,
		// and above the centre the torque is -100.
		lever.value = 0.2f;
		engine.OnDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (100, engine.Wheels[2].motorTorque);
		Assert.Equal (100, engine.Wheels[3].motorTorque);
		lever.value = 0.5f;
		engine.OnDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (100, engine.Wheels[2].motorTorque);
		lever.value = 0.8f;
		engine.OnDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (-100, engine.Wheels[3].motorTorque);
		// Letting go cuts the torque and moves the lever back from 0.8 toward the centre.
		engine.OnEndDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (0, engine.Wheels[2].motorTorque);
		Assert.True (lever.value < 0.8f);

		// A drag left of centre at x -100 gives the full -30 steer; localEulerAngles reports it as
		// 330, since Unity keeps those angles between 0 and 360.
		engine.rotation.OnDrag (new PointerEventData { position = new Vector2 (-100, -1) });
		Player.Frame (0.1f);
		Assert.Equal (-30, engine.Wheels[0].steerAngle);
		Assert.Equal (330, engine.wheeldisks[1].localEulerAngles.y, 2);
		// A drag at (100, 100) gives 15 degrees, half of the left-side value.
		engine.rotation.OnDrag (new PointerEventData { position = new Vector2 (100, 100) });
		Player.Frame (0.1f);
		Assert.Equal (15, engine.Wheels[1].steerAngle, 2);
		engine.rotation.OnEndDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (0, engine.Wheels[0].steerAngle);

		// With no steering wheel assigned, the throttle must still drive the rear wheels.
		engine.rotation = null;
		lever.value = 0.2f;
		engine.OnDrag (pointer);
		Player.Frame (0.1f);
		Assert.Equal (100, engine.Wheels[2].motorTorque);
	}

	/// <summary>
	/// Builds a lever on its own Scrollbar, centred at 0.5, that turns a Part with an AudioSource
	/// at speed 100 between -30 and 40 degrees; isBody picks the freely turning body over the
	/// limited arm.
	/// </summary>
	internal static Scroller Lever(bool isBody)
	{
		Scroller lever = Scenes.Make ("Lever").AddComponent<Scroller> ();
		lever.gameObject.AddComponent<Scrollbar> ().value = 0.5f;
		lever.objecttorotate = Scenes.Make ("Part").transform;
		lever.objecttorotate.gameObject.AddComponent<AudioSource> ();
		lever.isBody = isBody;
		lever.speed = 100;
		lever.minRotation = -30;
		lever.maxRotation = 40;
		return lever;
	}

	/// <summary>
	/// Sets the bar, begins and continues a drag, then holds it for the given seconds in 0.1-second
	/// frames.
	/// </summary>
	static void Pull(Scroller lever, float value, float seconds)
	{
		lever.GetComponent<Scrollbar> ().value = value;
		lever.OnBeginDrag (pointer);
		lever.OnDrag (pointer);
		Play.Frames (seconds);
	}

	[Fact]
	public void LeversTurnTheBodyFreelyAndTheArmWithinItsLimitsThenSpringBack()
	{
		Play.Level ();
		Scroller body = Lever (true), arm = Lever (false);
		Player.Frame (0);
		// Three seconds held at the top end turn the body to y 300 with no limit applied.
		Pull (body, 1, 3);
		body.OnEndDrag (pointer);
		Assert.Equal (300, body.objecttorotate.localEulerAngles.y, 1);
		// The arm stops at maxRotation 40 and, at the other end, at minRotation -30, read back as
		// 330; each end sets its flag, and the Crane sound plays.
		Pull (arm, 0.99f, 3);
		Assert.Equal (40, arm.objecttorotate.localEulerAngles.x, 1);
		Assert.True (arm.isDownclicked);
		Pull (arm, 0.05f, 3);
		Assert.Equal (330, arm.objecttorotate.localEulerAngles.x, 1);
		Assert.True (arm.isUpclicked);
		Assert.Contains ("Part Play Crane", Player.Log);

		// After release the bar springs back to 0.5 within two seconds, but the arm stays where it
		// was left.
		arm.OnEndDrag (pointer);
		Play.Frames (2);
		Assert.Equal (0.5f, arm.GetComponent<Scrollbar> ().value, 2);
		Assert.Equal (330, arm.objecttorotate.localEulerAngles.x, 1);
	}

	[Fact]
	public void CameraButtonStepsThroughTheViewsAndSwapsTheCameras()
	{
		Play.Level ();
		CameraScript views = Scenes.Make ("CameraButton").AddComponent<CameraScript> ();
		views.pivot = Scenes.Make ("Pivot").transform;
		views.totalcameras = new[] { Scenes.Make ("Outside").AddComponent<Camera> (), Scenes.Make ("Inside").AddComponent<Camera> () };
		Player.Frame (0);
		// Each tap turns the pivot 90 degrees: 90, 180, 270, then back to 0.
		foreach (float y in new float[] { 90, 180, 270, 0 }) {
			views.UpdateAngles ();
			Assert.Equal (y, views.pivot.localEulerAngles.y, 2);
		}
		Assert.True (views.totalcameras[0].enabled);
		Assert.False (views.totalcameras[1].enabled);
		// The fifth tap swaps the outside camera for the inside one and leaves click at 5; the
		// sixth starts the angles again at 90.
		views.UpdateAngles ();
		Assert.False (views.totalcameras[0].enabled);
		Assert.True (views.totalcameras[1].enabled);
		Assert.Equal (5, views.click);
		views.UpdateAngles ();
		Assert.Equal (90, views.pivot.localEulerAngles.y, 2);
	}

	static ExcavatorParking ExcavatorParking()
	{
		// Adds the parking script to the scene's Excavator with its own fill ring, runs one frame,
		// then reports the excavator inside the Dirt trigger.
		ExcavatorParking parking = GameObject.Find ("Excavator").AddComponent<ExcavatorParking> ();
		parking.parkingimage = Scenes.Make ("ExcavatorRing").AddComponent<Image> ();
		Player.Frame (0.1f);
		GameObject.Find ("Excavator").SendMessage ("OnTriggerStay", Collider ("Dirt"));
		return parking;
	}

	[Fact]
	public void ExcavatorParkingWithoutAStandWinsWhenItsRingFills()
	{
		GameController controller = Play.Level ();
		ExcavatorParking parking = ExcavatorParking ();
		// Leaving the trigger after half a second resets the ring to empty.
		Play.Frames (0.5f);
		GameObject.Find ("Excavator").SendMessage ("OnTriggerExit", Collider ("Dirt"));
		Player.Frame (0.1f);
		Assert.Equal (0, parking.parkingimage.fillAmount);
		GameObject.Find ("Excavator").SendMessage ("OnTriggerStay", Collider ("Dirt"));
		// Parking needs a continuous stay: it is not done at 9.9 s and is done by 10.1 s.
		Play.Frames (9.9f);
		Assert.False (parking.parked);
		Play.Frames (0.2f);
		Assert.True (parking.parked);
		Assert.True (parking.rigidbody.isKinematic);
		Assert.True (controller.GameOverDialoge.activeSelf);
	}

	[Fact]
	public void ExcavatorParkingOnAStandSnapsAndHandsOverToTheDumper()
	{
		// Runs twice. Without unloading, the dumper's Parking must come back on; with unloading,
		// the mixer's parking is switched on instead and Parking stays off.
		foreach (bool unloading in new[] { false, true }) {
			GameController controller = Play.Level ();
			GameObject dumper = GameObject.Find ("Dumper");
			// Both start disabled so that the hand-over can be seen.
			dumper.GetComponent<Parking> ().enabled = false;
			MixtureParking mixer = dumper.AddComponent<MixtureParking> ();
			mixer.parkingimage = Scenes.Make ("MixerRing").AddComponent<Image> ();
			mixer.enabled = false;
			ExcavatorParking parking = ExcavatorParking ();
			parking.parkingStand = true;
			parking.unloading = unloading;
			parking.arrow = Scenes.Make ("Arrow");
			parking.parkingGround = Scenes.Make ("Ground");
			parking.ExcavatorPosition = Scenes.Make ("Stand");
			parking.ExcavatorPosition.transform.position = new Vector3 (5, 0, 5);
			parking.dumper = dumper;
			Play.Frames (9.9f);
			Assert.False (parking.parked);
			Play.Frames (0.2f);
			Assert.True (parking.parked);
			// On a stand the excavator snaps to the stand's position, hides its arrow and ground,
			// and no win follows.
			Assert.Equal (new Vector3 (5, 0, 5), parking.transform.position);
			Assert.False (parking.arrow.activeSelf);
			Assert.False (parking.parkingGround.activeSelf);
			Assert.NotEqual (unloading, dumper.GetComponent<Parking> ().enabled);
			Assert.Equal (unloading, mixer.enabled);
			Assert.False (controller.GameOverDialoge.activeSelf);
		}
	}

	[Fact]
	public void DumperParksOnItsSpotAndHandsControlToTheExcavator()
	{
		Play.Level ();
		GameObject dumper = GameObject.Find ("Dumper");
		Parking parking = dumper.GetComponent<Parking> ();
		// At z 40 the dumper is on its spot and the ring shows; raising it to (0, 2, 0) leaves the
		// spot and empties the ring.
		dumper.transform.position = new Vector3 (0, 0, 40);
		Play.Frames (0.5f);
		Assert.True (parking.parkingimage.gameObject.activeSelf);
		dumper.transform.position = new Vector3 (0, 2, 0);
		Player.Frame (0.1f);
		Assert.Equal (0, parking.parkingimage.fillAmount);
		dumper.transform.position = new Vector3 (0, 0, 40);
		// As with the excavator, parking completes between 9.9 and 10.1 seconds of continuous
		// stay.
		Play.Frames (9.9f);
		Assert.False (parking.parked);
		Play.Frames (0.2f);
		Assert.True (parking.parked);
		Assert.True (dumper.GetComponent<Rigidbody> ().isKinematic);
		// Parking swaps the control sets and the parking markers from the dumper to the excavator;
		// five seconds later the camera follows the excavator at height 5.
		Assert.Null (GameObject.Find ("DumperControls"));
		Assert.NotNull (GameObject.Find ("ExcavatorControls"));
		Assert.NotNull (GameObject.Find ("ExcavatorParking"));
		Assert.Null (GameObject.Find ("DumperParking"));
		Play.Frames (5);
		Assert.Equal (GameObject.Find ("Excavator").transform, Play.Find<SmoothFollow> ("Main Camera").target);
		Assert.Equal (5, Play.Find<SmoothFollow> ("Main Camera").transform.position.y, 1);
	}

	/// <summary>
	/// Reports a collider entering the Bucket's trigger.
	/// </summary>
	static void Touch(Collider collider)
	{
		GameObject.Find ("Bucket").SendMessage ("OnTriggerEnter", collider);
	}

	[Fact]
	public void BucketLoadsEmptiesAndGrowsThePileThenHandsBackOrWins()
	{
		Play.Level ();
		Player.Frame (0);
		Scoob bucket = Play.Find<Scoob> ("Bucket");
		// With gameover false, the bucket hands control back to the dumper after its loads instead
		// of winning.
		bucket.gameover = false;
		// Touching the dumper with an empty bucket adds nothing, so the pile stays hidden.
		Touch (Collider ("DumperDirt"));
		Assert.False (bucket.dirtinDumper.gameObject.activeSelf);
		// Dirt fills the bucket and starts the dust cloud; emptying it into the dumper clears
		// both.
		Touch (Collider ("Dirt"));
		Assert.True (bucket.dirtinhand.activeSelf);
		Assert.True (bucket.SandStorm.activeSelf);
		Touch (Collider ("DumperDirt"));
		Assert.False (bucket.dirtinhand.activeSelf);
		Assert.False (bucket.SandStorm.activeSelf);
		// The pile grows over a one-second tween: about 0.017 after the first load and 0.033 after
		// the second, with the sand load counting like dirt.
		Play.Frames (1.1f);
		Assert.Equal (0.017f, bucket.dirtinDumper.localScale.y, 3);
		Collider sand = Scenes.Make ("Sand").AddComponent<Collider> ();
		sand.tag = "Sand";
		Touch (sand);
		Assert.True (bucket.sandinhand.activeSelf);
		Touch (Collider ("DumperDirt"));
		Play.Frames (1.1f);
		Assert.Equal (0.033f, bucket.dirtinDumper.localScale.y, 3);
		// After two loads the dumper gets its controls, arrow and camera back, and the excavator
		// is frozen.
		Assert.NotNull (GameObject.Find ("DumperControls"));
		Assert.NotNull (GameObject.Find ("DumperArrow"));
		Assert.Null (GameObject.Find ("ExcavatorArrow"));
		Assert.Equal (GameObject.Find ("Dumper").transform, Play.Find<SmoothFollow> ("Main Camera").target);
		Assert.True (GameObject.Find ("Excavator").GetComponent<Rigidbody> ().isKinematic);

		// In a fresh level, with gameover left as the scene sets it, two loads end the task with
		// the win dialog and a Stop logged on the Dumper.
		GameController controller = Play.Level ();
		Player.Frame (0);
		for (int load = 0; load < 2; load++) {
			Touch (Collider ("Dirt"));
			Touch (Collider ("DumperDirt"));
		}
		Assert.True (controller.GameOverDialoge.activeSelf);
		Assert.Contains ("Dumper Stop", Player.Log);
	}

	[Fact]
	public void MixerParksTipsAndPoursThenWinsOnce()
	{
		GameController controller = Play.Level ();
		// The dumper is switched off so only the new mixer stands on the spot at z 40.
		GameObject.Find ("Dumper").SetActive (false);
		MixtureParking mixer = Scenes.Make ("Mixer").AddComponent<MixtureParking> ();
		mixer.gameObject.AddComponent<Rigidbody> ();
		mixer.parkingimage = Scenes.Make ("MixerRing").AddComponent<Image> ();
		mixer.mixtureUnit = Scenes.Make ("Unit", mixer.transform);
		mixer.rotatingDrum = Scenes.Make ("Drum", mixer.mixtureUnit.transform);
		mixer.concreteFall = Scenes.Make ("Concrete", mixer.transform, false);
		mixer.innerCam = Scenes.Make ("InnerCam");
		mixer.finalPosition = Scenes.Make ("Final");
		mixer.finalPosition.transform.position = new Vector3 (1, 0, 42);
		// Main Camera starts off, and after parking the mixer must turn it back on and drop its
		// inner view.
		Play.Find<Camera> ("Main Camera").enabled = false;
		mixer.transform.position = new Vector3 (0, 0, 40);
		// 10.1 s on the spot parks it; two seconds later the unit is tipped to x 355, that is -5,
		// and the drum is turning.
		Play.Frames (10.1f);
		Assert.True (mixer.parked);
		Play.Frames (2);
		Assert.True (Play.Find<Camera> ("Main Camera").enabled);
		Assert.False (mixer.innerCam.activeSelf);
		Assert.Equal (355, mixer.mixtureUnit.transform.localEulerAngles.x, 0);
		Assert.NotEqual (0, mixer.rotatingDrum.transform.localEulerAngles.z);
		Assert.False (mixer.concreteFall.activeSelf);
		// Within eight more seconds the concrete pours and the mixer has moved to finalPosition;
		// the win dialog follows within four more seconds.
		Play.Frames (8);
		Assert.True (mixer.concreteFall.activeSelf);
		Assert.Equal (new Vector3 (1, 0, 42), mixer.transform.position);
		Assert.False (controller.GameOverDialoge.activeSelf);
		Play.Frames (4);
		Assert.True (controller.GameOverDialoge.activeSelf);
		// Five further seconds check that the win clip plays only once.
		Play.Frames (5);
		Assert.Single (Player.Log, "Main Camera PlayOneShot win");
	}

	[Fact]
	public void GuideArrowTurnsOnlyAboutTheVerticalAxis()
	{
		Play.Level ();
		ArrowLook arrow = Scenes.Make ("Arrow").AddComponent<ArrowLook> ();
		// Raised to y 5, the arrow must still keep pitch and roll at zero and turn only in yaw.
		arrow.transform.position = new Vector3 (0, 5, 0);
		arrow.target = GameObject.Find ("Excavator").transform;
		Player.Frame (0.1f);
		Vector3 angles = arrow.transform.rotation.eulerAngles;
		Assert.Equal (0, angles.x, 3);
		Assert.Equal (14.036f, angles.y, 3);
		Assert.Equal (0, angles.z, 3);
	}
}
