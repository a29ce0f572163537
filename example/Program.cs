/*
 * Reads commands from standard input, one per line, and turns each into what a player or the
 * physics would do: Input state set directly, messages sent to named objects, or a scene load.
 * Start must run before Run: it picks the platform from --touch, clears input and hooks
 * Scenes.Build in as the scene builder. Main prints a failing command's message and goes on, and
 * stops on end of input, "quit" or Application.Quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: does the engine player's part on the stand-in. It loads scene 0, runs one
/// frame of 1/30 s after each command (wait runs many) and prints what a player would see on show.
/// </summary>
public static class Program
{
	public const float frameTime = 1f / 30;
	/// <summary>
	/// Set only by Start; when true, press, move and release also write Input.touches, and the
	/// mouse button stays up.
	/// </summary>
	static bool isTouch;

	public static void Main (string[] args)
	{
		Start (args.Contains ("--touch"));
		string line;
		// isQuitting is checked before reading, so a quit asked for in the last frame ends the
		// loop without waiting for another line.
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
		{
			// Messages are delivered through reflection, whose invoke wraps a thrown exception in
			// a TargetInvocationException; the catch prints the inner message, the one the game
			// raised.
			try { Run (line); }
			catch (Exception e) { Console.WriteLine ("error: " + (e.InnerException ?? e).Message); }
		}
		if (Application.isQuitting) Console.WriteLine ("the application quits");
	}

	public static void Start (bool touch)
	{
		isTouch = touch;
		Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
		Input.ResetInputAxes ();
		Engine.sceneBuilder = Scenes.Build;
		Application.LoadLevel (0);
		// This first frame runs Start on scene 0's behaviours before any command arrives.
		Engine.Frame (frameTime);
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	public static void Run (string line)
	{
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		GameObject truck = GameObject.Find ("tractorFront");
		switch (word [0])
		{
		case "scene":
			Application.LoadLevel ((int)Number (word [1]));
			break;
		case "click":
			// "click play" sends no argument; a third word sends true only when it is exactly
			// "true", so "click pause false" sends false.
			object value = word.Length > 2 ? (object)(word [2] == "true") : null;
			// Iterates a copy, because a handler that loads a scene clears Engine.objects; objects
			// destroyed that way test false and are skipped.
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go) go.SendMessage (word [1], value);
			break;
		case "key":
			Input.keysDown.Add (Enum.Parse<KeyCode> (word [1]));
			break;
		case "press":
			// Takes either two screen coordinates or the name of an active object, whose position
			// converts to a Vector2 with z dropped.
			Vector2 point = word.Length > 2 ? new Vector2 (Number (word [1]), Number (word [2])) : GameObject.Find (word [1]).transform.position;
			if (isTouch) Input.touches.Add (new Touch { position = point, phase = TouchPhase.Began });
			Input.mousePosition = point;
			Input.mouseButton0 = !isTouch;
			break;
		case "move":
			point = new Vector2 (Number (word [1]), Number (word [2]));
			// Replaces the newest finger, so in touch mode it needs an earlier press in the same
			// gesture.
			if (isTouch) Input.touches [Input.touchCount - 1] = new Touch { position = point, phase = TouchPhase.Moved };
			Input.mousePosition = point;
			break;
		case "release":
			// Fingers stay for one more frame as Ended; Input.EndFrame then removes them.
			for (int i = 0; i < Input.touchCount; i++) Input.touches [i] = new Touch { position = Input.touches [i].position, phase = TouchPhase.Ended };
			Input.mouseButton0 = false;
			break;
		case "tilt":
			Input.acceleration = new Vector3 (Number (word [1]), 0, 0);
			break;
		case "enter":
			GameObject spot = Engine.objects.Find (go => go.activeInHierarchy && (go.tag == "sandLoadParking" || go.tag == "sandUnLoadParking"));
			truck.SendMessage ("OnTriggerEnter", spot.GetComponent<Collider> ());
			break;
		case "hit":
			GameObject other = GameObject.Find (word [1]);
			truck.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
			other.SendMessage ("OnCollisionEnter", new Collision { gameObject = truck });
			break;
		case "rpm":
			foreach (GameObject go in Engine.objects)
				if (go.GetComponent<WheelCollider> ()) go.GetComponent<WheelCollider> ().rpm = Number (word [1]);
			break;
		case "wait":
			// "wait 1" gives 1 / (1/30) = 30 frames and "wait 0.01" rounds to none; return skips
			// the single frame below.
			for (int i = (int)Math.Round (Number (word [1]) / frameTime); i > 0; i--) Engine.Frame (frameTime);
			return;
		case "show":
			Show (truck);
			return;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		Engine.Frame (frameTime);
	}

	static void Show (GameObject truck)
	{
		Console.WriteLine ("scene " + Application.loadedLevel + ", active: " + string.Join (" ", Engine.objects.Where (go => go.activeInHierarchy).Select (go => go.name)));
		foreach (GameObject go in Engine.objects)
		{
			if (go.GetComponent<Text> ()) Console.WriteLine (go.name + ": " + go.GetComponent<Text> ().text);
			if (go.GetComponent<Image> ()) Console.WriteLine (go.name + ": " + go.GetComponent<Image> ().fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
			if (go.GetComponent<AudioSource> () && go.GetComponent<AudioSource> ().lastOneShot)
				Console.WriteLine (go.name + " played " + go.GetComponent<AudioSource> ().lastOneShot.name);
		}
		if (truck)
		{
			CarController car = truck.GetComponent<CarController> ();
			Console.WriteLine ("truck at " + truck.transform.position + ", steer " + car.steer.ToString ("0.0", CultureInfo.InvariantCulture)
				+ ", motor " + string.Join ("/", car.wheels.Select (w => w.GetComponent<WheelCollider> ().motorTorque))
				+ ", brake " + string.Join ("/", car.wheels.Select (w => w.GetComponent<WheelCollider> ().brakeTorque))
				+ ", speed " + car.currentSpeed + ", gear " + (car.isForwardGear ? "forward" : "reverse"));
		}
		Console.WriteLine ("banner " + (MoPubAds.isBannerShown ? "shown" : "hidden") + ", last interstitial " + (MoPubAds.lastShownAd ?? "none")
			+ ", last URL " + (Application.openedURL ?? "none"));
	}
}
