/*
 * Plays the sand run in level scene 3. The truck drives into a destination spot, loads sand while
 * a button is held, drives to the next spot and unloads the sand there. Tests drive this with
 * enter, hold and wait commands and read GamePlay's destinations, buttons, tweens, particle
 * emitters and bars. They also read its health, which hits lower until the truck crashes.
 */
using UnityEngine;
using Xunit;

public class SandRunTests
{
	/// <summary>
	/// Leaves the truck parked at the first spot, ready to load.
	/// </summary>
	static GamePlay Parked ()
	{
		GameSetup setup = Play.Level ();
		Play.Run ("click btn_Play", "enter");
		return setup.transport.GetComponent<GamePlay> ();
	}

	static bool Frozen (GameObject part)
	{
		// A part counts as frozen when its controller is off and its body is kinematic.
		return !part.GetComponent<CarController> ().enabled && part.GetComponent<Rigidbody> ().isKinematic;
	}

	[Fact]
	public void Entering_the_active_spot_snaps_and_freezes_the_truck_and_offers_loading ()
	{
		GameSetup setup = Play.Level ();
		Play.Run ("click btn_Play");
		GamePlay play = setup.transport.GetComponent<GamePlay> ();
		Assert.False (play.destinations [1].activeSelf);
		Play.Run ("enter");
		// Child 1 of the first destination holds the snap poses: its child 0 gives the truck's
		// position and its child 1 gives the back part's rotation.
		Transform poses = play.destinations [0].transform.GetChild (1);
		Assert.Equal (poses.GetChild (0).position, setup.transport.transform.position);
		Assert.Equal (poses.GetChild (1).eulerAngles, play.truckBackPart.transform.eulerAngles);
		Assert.True (Frozen (setup.transport) && Frozen (play.truckBackPart));
		Assert.False (setup.transport.GetComponent<Rotation> ().enabled);
		Assert.False (play.destinations [0].activeSelf || play.GamePlayBtns [0].activeSelf);
		Assert.True (play.sandFillingBtn.activeSelf);
		Assert.False (play.sandUnLoadBtn.activeSelf);
	}

	[Fact]
	public void Loading_fills_while_held_and_a_full_bar_releases_the_truck_to_the_next_spot ()
	{
		GamePlay play = Parked ();
		// Five seconds of held loading fill half the bar; letting go stops the particles and the
		// sand tween but keeps the fill.
		Play.Run ("click SandLoadEvent true", "wait 5");
		Assert.True (play.sandParticlesArray [0].GetComponent<ParticleEmitter> ().emit);
		Assert.True (play.TruckSand [0].GetComponent<TweenScale> ().enabled);
		Assert.Equal (0.5f, play.sandFillingBar.fillAmount, 0.01f);
		Play.Run ("click SandLoadEvent false", "wait 1");
		Assert.False (play.sandParticlesArray [0].GetComponent<ParticleEmitter> ().emit);
		Assert.False (play.TruckSand [0].GetComponent<TweenScale> ().enabled);
		Assert.Equal (0.5f, play.sandFillingBar.fillAmount, 0.01f);
		// Another 5.5 seconds fills the bar, which Image clamps at 1; the button hides, and the
		// truck stays frozen for a second before it drives on with the next destination and its
		// truck sand shown.
		Play.Run ("click SandLoadEvent true", "wait 5.5");
		Assert.False (play.sandFillingBtn.activeSelf);
		Assert.True (Frozen (play.gameObject));
		Play.Run ("wait 1");
		Assert.False (play.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (play.GetComponent<CarController> ().enabled);
		Assert.True (play.destinations [1].activeSelf && play.TruckSand [1].activeSelf);
	}

	[Fact]
	public void Unloading_tips_trolley_and_lid_and_puts_them_back_when_full ()
	{
		GamePlay play = Parked ();
		// Twelve seconds of loading fill the bar and release the truck, so enter can park it at
		// the second spot for unloading.
		Play.Run ("click SandLoadEvent true", "wait 12", "enter");
		Assert.True (play.sandUnLoadBtn.activeSelf);
		Play.Run ("click SandUnLoadEvent true", "wait 5");
		// After 5 seconds of unloading, the trolley leans to -20 degrees and the lid to -45
		// degrees on x, and the ground sand has grown to half scale; at 11.5 seconds both are back
		// at 0 and the truck sand hides.
		Assert.Equal (-20, play.TweenRotationObjects [0].transform.eulerAngles.x, 0.5f);
		Assert.Equal (-45, play.TweenRotationObjects [1].transform.eulerAngles.x, 0.5f);
		Assert.Equal (0.5f, play.GroundSand [1].transform.localScale.x, 0.01f);
		Assert.True (play.TruckSand [1].GetComponent<TweenScale> ().enabled);
		Assert.True (play.sandParticlesArray [1].GetComponent<ParticleEmitter> ().emit);
		Play.Run ("wait 6.5");
		Assert.Equal (Vector3.zero, play.TweenRotationObjects [0].transform.eulerAngles);
		Assert.Equal (Vector3.zero, play.TweenRotationObjects [1].transform.eulerAngles);
		Assert.False (play.TruckSand [1].activeSelf);
	}

	[Fact]
	public void After_the_last_delivery_the_last_sand_shows_and_1_second_later_the_level_completes ()
	{
		GamePlay play = Parked ();
		// After 11.2 seconds of unloading the last sand shows, and the success dialog follows a
		// second later.
		Play.Run ("click SandLoadEvent true", "wait 12", "enter", "click SandUnLoadEvent true", "wait 11.2");
		Assert.True (play.lastSand.activeSelf);
		Assert.False (Play.Setup ().successDialogue.activeSelf);
		Play.Run ("wait 1");
		Assert.True (Play.Setup ().successDialogue.activeSelf);
	}

	[Fact]
	public void Hits_but_not_ground_cost_5_health_on_the_bar_of_max_health_and_none_left_crashes ()
	{
		Play.Start ();
		// Scene 3 is loaded directly so that maxHealth can be changed before a frame runs.
		Application.LoadLevel (3);
		GamePlay play = Object.FindObjectOfType<GamePlay> ();
		play.maxHealth = 200;
		Play.Frame ();
		Play.Run ("click btn_Play", "hit ground");
		Assert.Equal (200, play.currentHealth);
		Play.Run ("hit car");
		// A car hit costs 5 and a ground hit nothing, so the bar shows 195 / 200 = 0.975.
		Assert.Equal (195, play.currentHealth);
		Assert.Equal (0.975f, play.healthBar.fillAmount, 0.001f);
		// 39 more hits take the remaining 195 to 0, and the next frame shows the crash.
		for (int i = 0; i < 39; i++) Play.Run ("hit car");
		Play.Frame ();
		Assert.True (Play.Setup ().isCrashed && Play.Setup ().crashDialogue.activeSelf);
	}
}
