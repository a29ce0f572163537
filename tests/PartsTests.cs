/*
 * Tests small game components on their own, outside a level: tyre spin, the screen scaling helper,
 * the GUI camera lookup and a car that a tractor part hits. EmptyScene resets the loaded scene,
 * the time scale and input so that objects made by hand run alone.
 */
using TouchControlsKit.Utils;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PartsTests
{
	/// <summary>
	/// sceneBuilder is cleared before scene 0 loads, and time scale and input axes are reset
	/// because their values carry over from earlier tests.
	/// </summary>
	static void EmptyScene ()
	{
		Engine.sceneBuilder = null;
		Application.LoadLevel (0);
		Time.timeScale = 1;
		Input.ResetInputAxes ();
	}

	[Fact]
	public void TyreRotation_spins_500_degrees_a_second_and_stands_when_time_stops ()
	{
		EmptyScene ();
		GameObject tyre = new GameObject ("tyre");
		tyre.AddComponent<TyreRotation> ();
		// One 0.1 s frame at 500 degrees a second turns the tyre 50 degrees; with time scale 0 the
		// same frame adds nothing.
		Engine.Frame (0.1f);
		Assert.Equal (50, tyre.transform.eulerAngles.x, 3);
		Time.timeScale = 0;
		Engine.Frame (0.1f);
		Assert.Equal (50, tyre.transform.eulerAngles.x, 3);
		Time.timeScale = 1;
	}

	[Fact]
	public void Utils_scales_the_800x480_layout_to_the_screen_and_sees_the_back_key ()
	{
		EmptyScene ();
		Screen.width = 1920;
		Screen.height = 1080;
		// Coordinates are given for an 800 by 480 layout: 400 × 1920 / 800 = 960 and 240 × 1080 /
		// 480 = 540.
		Assert.Equal (960, Utils.getX (400), 3);
		Assert.Equal (960, Utils.percX (400), 3);
		Assert.Equal (540, Utils.getY (240), 3);
		Assert.Equal (540, Utils.percY (240), 3);
		Screen.width = 800;
		Screen.height = 480;
		// The back key counts as pressed only in the frame it went down, so after one frame it
		// reads false.
		Input.keysDown.Add (KeyCode.Escape);
		Assert.True (new Utils ().isBackKeyPressed ());
		Engine.Frame (0.1f);
		Assert.False (new Utils ().isBackKeyPressed ());
	}

	[Fact]
	public void GuiCamera_finds_the_scene_camera_again_after_a_load ()
	{
		EmptyScene ();
		GameObject first = new GameObject ("GuiCamera");
		Camera camera = first.AddComponent<Camera> ();
		first.AddComponent<GuiCamera> ();
		Assert.Same (camera, GuiCamera.guiCamera);
		Assert.Same (first.transform, GuiCamera.guiCameraTransform);
		Vector3 world = GuiCamera.ScreenToWorldPoint (new Vector2 (10, 20));
		Assert.Equal ((10f, 20f, 0f), (world.x, world.y, world.z));
		// After a load, a new GuiCamera replaces the static camera and transform references.
		Application.LoadLevel (0);
		GameObject next = new GameObject ("GuiCamera");
		camera = next.AddComponent<Camera> ();
		next.AddComponent<GuiCamera> ();
		Assert.Same (camera, GuiCamera.guiCamera);
		Assert.Same (next.transform, GuiCamera.guiCameraTransform);
		Assert.Equal (new byte[] { 78, 150, 0 }, new [] { ElementTransparency.colorHalfGuiTexture.a, ElementTransparency.colorHalfSprite.a, ElementTransparency.colorZeroAll.a });
	}

	[Fact]
	public void A_car_on_its_tween_stops_when_a_tractor_part_hits_it ()
	{
		Play.Level ();
		GameObject car = GameObject.Find ("car");
		// A ground hit is sent first and the car still moves; only the tractor hit disables its
		// TweenPosition, and then the car stands still.
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.Find ("ground") });
		Vector3 before = car.transform.position;
		Play.Run ("wait 1");
		Assert.NotEqual (before, car.transform.position);
		Play.Run ("hit car");
		Assert.False (car.GetComponent<TweenPosition> ().enabled);
		before = car.transform.position;
		Play.Run ("wait 1");
		Assert.Equal (before, car.transform.position);
	}
}
