/*
 * Drives the player's truck through the host's text commands and checks what the car controller
 * writes to its wheel colliders, pad sprites, steering and audio. Each test starts a fresh level
 * through Play.Level and clicks play so the controller is running. It then types presses,
 * releases, waits and engine readings. The results are read back from the wheels array: wheels 0
 * and 1 take steering, and by default only 2 and 3 get motor torque.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	/// <summary>
	/// Play is clicked before the car is returned because the level opens with the controller
	/// disabled; touch picks the touch pad mode.
	/// </summary>
	static CarController Drive (bool touch = false)
	{
		GameSetup setup = Play.Level (touch);
		Play.Run ("click btn_Play");
		return setup.transport.GetComponent<CarController> ();
	}

	static WheelCollider Wheel (CarController car, int index) { return car.wheels [index].GetComponent<WheelCollider> (); }

	[Fact]
	public void Start_moves_the_pads_to_their_offsets_from_the_right_edge ()
	{
		CarController car = Play.Level ().transport.GetComponent<CarController> ();
		// These are the positions the pads take on Start for this host's screen: gas and gear
		// share a column, and brake sits to the left of gas.
		Assert.Equal (new Vector3 (730, 100, 0), car.GasPad.transform.position);
		Assert.Equal (new Vector3 (620, 100, 0), car.BreakPad.transform.position);
		Assert.Equal (new Vector3 (730, 250, 0), car.GearPad.transform.position);
	}

	[Fact]
	public void Mouse_pads_drive_brake_toggle_the_gear_and_release ()
	{
		CarController car = Drive ();
		Play.Run ("press gas");
		Assert.Equal ((600f, 600f, 0f), (Wheel (car, 2).motorTorque, Wheel (car, 3).motorTorque, Wheel (car, 0).motorTorque));
		// At this engine reading the rear torque drops to 0; rpm is set back to 0 before the
		// release so the later checks start from rest.
		Play.Run ("rpm 1000", "wait 0.1");
		Assert.Equal (0, Wheel (car, 2).motorTorque);
		Play.Run ("rpm 0", "release");
		// With no pad held, the driven wheels get 100 brake torque and no motor torque, while the
		// brake pad gives every wheel 2.
		Assert.Equal ((0f, 100f), (Wheel (car, 2).motorTorque, Wheel (car, 2).brakeTorque));
		Play.Run ("press brake");
		Assert.All (car.wheels, wheel => Assert.Equal (2, wheel.GetComponent<WheelCollider> ().brakeTorque));
		// Holding gear for half a second flips it to reverse and swaps the pad sprite, so gas then
		// drives the rear wheels at -600.
		Play.Run ("release", "press gear", "wait 0.5", "release");
		Assert.False (car.isForwardGear);
		Assert.Same (car.gearReverse, car.GearPad.GetComponent<SpriteRenderer> ().sprite);
		Play.Run ("press gas");
		Assert.Equal (-600, Wheel (car, 3).motorTorque);
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		// The pref is read when a car starts, so the scene is reloaded and the car fetched again
		// from the new GameSetup; with the pref set, wheel 0 also gets 600.
		Play.Run ("release", "scene 3", "click btn_Play", "press gas");
		car = Play.Setup ().transport.GetComponent<CarController> ();
		Assert.Equal ((600f, 600f), (Wheel (car, 0).motorTorque, Wheel (car, 2).motorTorque));
	}

	[Fact]
	public void Touch_pads_take_several_fingers_and_hold_gas_while_the_engine_plays ()
	{
		CarController car = Drive (true);
		// Four-wheel drive is switched on in the live controller here instead of through the pref.
		car.isFourWheelDrive = true;
		// Joystick and gas are held at once as separate touches, and the joystick changes to its
		// reverse sprite.
		Play.Run ("wait 2", "press joystick", "press gas", "wait 1");
		Assert.Same (car.joyReverse, car.joystick.GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal ((600f, 600f), (Wheel (car, 0).motorTorque, Wheel (car, 2).motorTorque));
		Play.Run ("wait 1", "press brake");
		// Brake wins while gas is still held: wheel 0 loses its motor torque and gets brake torque
		// 2.
		Assert.Equal ((0f, 2f), (Wheel (car, 0).motorTorque, Wheel (car, 0).brakeTorque));
		Play.Run ("release", "press brake");
		Assert.Equal ((0f, 2f), (Wheel (car, 2).motorTorque, Wheel (car, 0).brakeTorque));
	}

	[Fact]
	public void Dragging_the_wheel_clockwise_steers_right_up_to_270_degrees_and_tilt_steers_with_the_pref ()
	{
		CarController car = Drive ();
		// The points lie on a circle of radius 70 round (120, 120), so each move is a quarter turn
		// clockwise; one quarter gives 5 degrees, which is copied to the collider and the front
		// disk, and three more give 15.
		Play.Run ("press 120 190", "move 190 120");
		Assert.Equal (5, car.steer, 3);
		Assert.Equal (5, Wheel (car, 0).steerAngle, 3);
		Assert.Equal (5, car.frdisks [1].localRotation.eulerAngles.y, 3);
		Play.Run ("move 120 50", "move 50 120", "move 120 190");
		Assert.Equal (15, car.steer, 3);
		// Letting go of the wheel centres the steering again.
		Play.Run ("release");
		Assert.Equal (0, car.steer);
		// With the steering pref at 1, tilt steers: an axis of -0.5 gives -10 degrees on wheel 1
		// and on front disk 0.
		PlayerPrefs.SetInt ("steering", 1);
		Play.Run ("tilt -0.5");
		Assert.Equal (-10, Wheel (car, 1).steerAngle, 3);
		Assert.Equal (-10, car.frdisks [0].localRotation.eulerAngles.y, 3);
	}

	[Fact]
	public void Speed_comes_from_wheel_1_rounded_and_tyres_turn_with_wheel_0 ()
	{
		CarController car = Drive ();
		// Speed is taken from wheel 1's rpm, and 101 rpm shows as 18; in the following second the
		// tyre transform turns 202 degrees.
		Play.Run ("rpm 101");
		Assert.Equal (18, car.currentSpeed);
		float turned = car.tyre [0].eulerAngles.x;
		Play.Run ("wait 1");
		Assert.Equal (turned + 202, car.tyre [0].eulerAngles.x, 1);
	}

	[Fact]
	public void Engine_idles_after_2_seconds_its_pitch_follows_the_gas_and_hits_sound_but_not_on_ground ()
	{
		CarController car = Drive ();
		// The idle sound starts only after 2 seconds.
		Assert.False (car.carIdle_audio.isPlaying);
		Play.Run ("wait 2");
		Assert.True (car.carIdle_audio.isPlaying);
		Play.Run ("press gas", "wait 1");
		// After a second of gas the pitch has risen to between 1.3 and 1.41, and a second after
		// release it is back just under 1.
		Assert.InRange (car.carIdle_audio.pitch, 1.3f, 1.41f);
		Play.Run ("release", "wait 1");
		Assert.InRange (car.carIdle_audio.pitch, 0.98f, 1f);
		// A ground hit plays no one-shot, but a hit on the car plays the collides clip.
		Play.Run ("hit ground");
		Assert.Null (car.carIdle_audio.lastOneShot);
		Play.Run ("hit car");
		Assert.Equal ("collides", car.carIdle_audio.lastOneShot.name);
		Play.Run ("click SoundStop");
		Assert.False (car.carIdle_audio.isPlaying);
		Play.Run ("click playAllSounds");
		Assert.True (car.carIdle_audio.isPlaying);
		Play.Run ("click stopAllSounds");
		Assert.False (car.carIdle_audio.isPlaying);
	}

	[Fact]
	public void Pause_locks_every_wheel_and_input_stops_until_released ()
	{
		CarController car = Drive ();
		// The trailer has its own CarController, and the pause locks it as well.
		CarController trailer = GameObject.Find ("tractorBack").GetComponent<CarController> ();
		// The pause puts 1800 brake torque on every wheel and keeps gas from driving; 0.1 s after
		// unpausing, the gas that is still held gives 600.
		Play.Run ("click Pause true", "press gas");
		Assert.All (car.wheels, wheel => Assert.Equal (1800, wheel.GetComponent<WheelCollider> ().brakeTorque));
		Assert.All (trailer.wheels, wheel => Assert.Equal (1800, wheel.GetComponent<WheelCollider> ().brakeTorque));
		Assert.Equal (0, Wheel (car, 2).motorTorque);
		Play.Run ("click Pause false", "wait 0.1");
		Assert.Equal (600, Wheel (car, 2).motorTorque);
		// Default puts the gear back to forward after it was toggled to reverse.
		Play.Run ("release", "press gear", "release", "click Default");
		Assert.Same (car.gearForward, car.GearPad.GetComponent<SpriteRenderer> ().sprite);
		// While the game is marked as not started, gas is ignored.
		Play.Run ("click isGameStarted false", "press gas");
		Assert.Equal (0, Wheel (car, 2).motorTorque);
	}

	[Fact]
	public void A_press_on_the_horn_sounds_it_by_mouse_and_by_touch ()
	{
		CarController car = Drive ();
		Play.Run ("press hornButton");
		Assert.Same (car.hornSound, car.audio.lastOneShot);
		// The host is restarted in touch mode and the car fetched again, since the old reference
		// belongs to the previous scene.
		car = Drive (true);
		Play.Run ("press hornButton");
		Assert.Same (car.hornSound, car.audio.lastOneShot);
	}
}
