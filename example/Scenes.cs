/*
 * Scenes.Build is handed to Engine as the scene builder, so each LoadLevel calls it after the old
 * objects are cleared: index 0 builds the main menu, 1, 2 and negative indices only print a note,
 * and any index from 3 up builds the same level. Every GameObject made here joins Engine.objects
 * through its constructor; the helpers differ only in what they add to it. Level fills the public
 * fields of GameSetup, Rotation, CarController and GamePlay with these objects, and Awake runs on
 * them once Build returns.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the scene files would hold: the real classes of src/ on named objects, their public
/// fields wired. Screen points are world points (the stand-in camera), so the pads sit at z 0 and
/// the world behind them.
/// </summary>
public static class Scenes
{
	public static void Build (int index)
	{
		if (index == 0)
			Menu ();
		else if (index < 3)
			Console.WriteLine ("scene " + index + " is a selection screen, which holds none of this code: type scene 3 for a level");
		else
			Level ();
	}

	/// <summary>
	/// An inactive object, and any child of it, is skipped by GameObject.Find, raycasts and the
	/// frame loop until the game activates it.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent) go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The box is the only thing a ray can hit: gas at 700, 100 with size 80 covers x 660 to 740
	/// and y 60 to 140, at z -0.5 to 0.5.
	/// </summary>
	static GameObject Button (string name, Transform parent, float x, float y, float size)
	{
		GameObject go = Make (name, parent);
		go.transform.position = new Vector3 (x, y, 0);
		go.AddComponent<Collider> ().size = new Vector3 (size, size, 1);
		return go;
	}

	/// <summary>
	/// Children are named name0 to name(count-1), for example wheel0 to wheel3.
	/// </summary>
	static Transform[] Parts (string name, Transform parent, int count)
	{
		Transform[] parts = new Transform [count];
		for (int i = 0; i < count; i++) parts [i] = Make (name + i, parent).transform;
		return parts;
	}

	/// <summary>
	/// Each tween takes 10 s; a disabled one gets no Update, so it leaves the object as made until
	/// the game enables it.
	/// </summary>
	static GameObject Tween<T> (string name, Transform parent, Vector3 from, Vector3 to, bool enabled = false) where T : Tweener, new ()
	{
		GameObject go = Make (name, parent);
		T tween = go.AddComponent<T> ();
		tween.from = from;
		tween.to = to;
		tween.duration = 10;
		tween.enabled = enabled;
		return go;
	}

	// Child 1 holds the cab's and the trailer's poses.
	static GameObject Destination (string name, string tag, float x)
	{
		GameObject spot = Button (name, null, x, 0, 50);
		spot.tag = tag;
		// Made before the poses so the arrow is child 0 and the poses child 1.
		Make (name + "Arrow", spot.transform);
		Transform poses = Make (name + "Poses", spot.transform).transform;
		Transform[] pose = Parts (name + "Pose", poses, 2);
		// The poses keep the 10-unit gap between cab and trailer that Level gives them at the
		// start, turned 90 degrees about y.
		pose [0].position = new Vector3 (x, 0, 500);
		pose [1].position = new Vector3 (x, 0, 490);
		pose [0].eulerAngles = pose [1].eulerAngles = new Vector3 (0, 90, 0);
		return spot;
	}

	static void Menu ()
	{
		GameObject menu = Make ("MainMenu");
		menu.AddComponent<AudioSource> ();
		MainMenu script = menu.AddComponent<MainMenu> ();
		script.exitDialogue = Make ("exitDialogue", null, false);
		script.play = Make ("play");
		script.feedback_btn = Make ("feedback");
		script.moreapps = Make ("moreApps");
	}

	static void Level ()
	{
		GameObject mainCamera = Make ("MainCamera");
		Camera hcamera = mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<AudioSource> ();
		GameSetup setup = mainCamera.AddComponent<GameSetup> ();
		setup.maxTime = 120;
		setup.missionStatementDialogue = Make ("missionDialogue", null, false);
		setup.pauseDialogue = Make ("pauseDialogue", null, false);
		setup.successDialogue = Make ("successDialogue", null, false);
		setup.timeUpDialogue = Make ("timeUpDialogue", null, false);
		setup.crashDialogue = Make ("crashDialogue", null, false);
		setup.gameOverDialogue = Make ("gameOverDialogue", null, false);
		setup.levelNoSprite = Make ("levelNumber", null, false);
		setup.gamePlayBar = Make ("gamePlayBar");
		setup.miniMap = Make ("miniMap");
		setup.truckIcon = Make ("truckIcon", setup.miniMap.transform);
		setup.parkingIcon = Make ("parkingIcon", setup.miniMap.transform);
		setup.timeText = Make ("timeText", setup.gamePlayBar.transform).AddComponent<Text> ();
		setup.cashText = Make ("cashText", setup.gamePlayBar.transform).AddComponent<Text> ();
		setup.levelText = Make ("levelText", setup.gamePlayBar.transform).AddComponent<Text> ();
		setup.successcashText = Make ("successCashText", setup.successDialogue.transform).AddComponent<Text> ();
		GameObject hornButton = Button ("hornButton", null, 400, 40, 60);
		setup.gamePlaybuttons = new [] { Button ("pauseButton", null, 770, 450, 40), hornButton };

		// The pads are children of vehicleControls, so deactivating that one object hides them all
		// from raycasts.
		Transform controls = (setup.vehicleControls = Make ("vehicleControls")).transform;
		GameObject gearPad = Button ("gear", controls, 700, 250, 80), joystick = Button ("joystick", controls, 700, 380, 80);
		GameObject truck = Make ("tractorFront"), trailer = Make ("tractorBack");
		truck.transform.position = new Vector3 (0, 0, 500);
		trailer.transform.position = new Vector3 (0, 0, 490);
		trailer.tag = "backpart";
		setup.transport = truck;
		setup.transportBackPart = trailer;

		truck.AddComponent<Rigidbody> ().mass = 2000;
		// Added first, so GetComponent<AudioSource> and the audio property on the truck give this
		// one, not raceUp_audio.
		AudioSource engineAudio = truck.AddComponent<AudioSource> ();
		Rotation rotation = truck.AddComponent<Rotation> ();
		rotation.steeringWheel = Button ("steeringWheel", controls, 120, 120, 160);
		rotation.hcamera = hcamera;
		CarController car = truck.AddComponent<CarController> ();
		car.carIdle_audio = engineAudio;
		car.raceUp_audio = truck.AddComponent<AudioSource> ();
		car.hcamera = hcamera;
		car.GasPad = Button ("gas", controls, 700, 100, 80);
		car.BreakPad = Button ("brake", controls, 600, 100, 80);
		car.GearPad = gearPad;
		car.joystick = joystick;
		car.hornButton = hornButton;
		car.gearForward = new Sprite { name = "gearForward" };
		car.gearReverse = new Sprite { name = "gearReverse" };
		car.joyForward = new Sprite { name = "joyForward" };
		car.joyReverse = new Sprite { name = "joyReverse" };
		gearPad.AddComponent<SpriteRenderer> ().sprite = car.gearForward;
		joystick.AddComponent<SpriteRenderer> ().sprite = car.joyForward;
		car.sound_carIdle = new AudioClip { name = "idle" };
		car.sound_raceUp = new AudioClip { name = "raceUp" };
		car.hornSound = new AudioClip { name = "horn" };
		car.enginePower = 1000;
		car.maxSpeed = 60;
		car.deacclerationSpeed = 100;
		car.frdisks = Parts ("frontDisk", truck.transform, 2);
		car.tyre = Parts ("truckTyre", truck.transform, 4);

		// The trailer's controller is the truck's, as a copy, on its own two wheels and audio.
		trailer.AddComponent<Rigidbody> ().mass = 2000;
		CarController trailerCar = trailer.AddComponent<CarController> ();
		// Copies every public field of the truck's controller, so pads, sprites, clips, power
		// figures and the frdisks array are shared; wheels is copied while still unset, and audio,
		// tyre and wheels are replaced below.
		foreach (FieldInfo field in typeof (CarController).GetFields ()) field.SetValue (trailerCar, field.GetValue (car));
		trailerCar.carIdle_audio = trailer.AddComponent<AudioSource> ();
		trailerCar.raceUp_audio = trailer.AddComponent<AudioSource> ();
		trailerCar.tyre = new Transform [0];
		car.wheels = Parts ("wheel", truck.transform, 4);
		trailerCar.wheels = Parts ("trailerWheel", trailer.transform, 2);
		// These WheelColliders are what the rpm command sets and what Show reads the motor and
		// brake torques from.
		foreach (Transform wheel in car.wheels) wheel.gameObject.AddComponent<WheelCollider> ();
		foreach (Transform wheel in trailerCar.wheels) wheel.gameObject.AddComponent<WheelCollider> ();

		GamePlay play = truck.AddComponent<GamePlay> ();
		play.maxHealth = 100;
		play.healthBar = Make ("healthBar").AddComponent<Image> ();
		play.sandFillingBar = Make ("fillBar").AddComponent<Image> ();
		play.truckBackPart = play.truckBackRef = trailer;
		play.tractorFrontRef = truck;
		play.GamePlayBtns = setup.gamePlaybuttons;
		play.sandFillingBtn = Make ("loadButton", null, false);
		play.sandUnLoadBtn = Make ("unloadButton", null, false);
		play.loadInsDialgoue = Make ("loadInstructions", null, false);
		play.UnloadInsDialgoue = Make ("unloadInstructions", null, false);
		play.TweenRotationObjects = new [] {
			Tween<TweenRotation> ("trolley", trailer.transform, Vector3.zero, new Vector3 (-40, 0, 0)),
			Tween<TweenRotation> ("lid", trailer.transform, Vector3.zero, new Vector3 (-90, 0, 0)) };
		// truckSand0 grows from nothing to full size while truckSand1 shrinks from full size to
		// nothing.
		play.TruckSand = new [] {
			Tween<TweenScale> ("truckSand0", trailer.transform, Vector3.zero, Vector3.one),
			Tween<TweenScale> ("truckSand1", trailer.transform, Vector3.one, Vector3.zero) };
		play.GroundSand = new [] {
			Tween<TweenScale> ("groundSand0", null, Vector3.zero, Vector3.one),
			Tween<TweenScale> ("groundSand1", null, Vector3.zero, Vector3.one) };
		play.TweenScaleObjects = new GameObject [2];
		play.sandParticlesArray = new [] { Make ("sandParticles0"), Make ("sandParticles1") };
		foreach (GameObject particles in play.sandParticlesArray) particles.AddComponent<ParticleEmitter> ();
		// Two spots far apart on x, load at 1000 and unload at 2000; the enter command picks the
		// first active one of either tag.
		play.destinations = new [] { Destination ("loadSpot", "sandLoadParking", 1000), Destination ("unloadSpot", "sandUnLoadParking", 2000) };
		play.lastSand = Make ("lastSand", null, false);

		// The only tween enabled from the start: the traffic car crosses x 0 to 800 at z 300 in 10
		// s, so after "wait 5" it is near x 400.
		GameObject traffic = Tween<TweenPosition> ("car", null, new Vector3 (0, 0, 300), new Vector3 (800, 0, 300), true);
		traffic.tag = "car";
		traffic.AddComponent<StopCar> ();
		setup.cars = new [] { traffic };
		Make ("ground").tag = "ground";
		Make ("tyre").AddComponent<TyreRotation> ();
	}
}
