/*
 * Runs a level scene through the host and checks how GameSetup moves between the mission screen,
 * play, pause and the end dialogs. Tests set GameSetup's public fields, such as timePassed,
 * isCrashed, gameOver and isLevelFinish, directly and then render one frame to see the reaction.
 * They read dialog visibility, HUD text, time scale, sounds, player prefs and the last ad shown.
 * Scene 3 holds level 1, and btn_next leads to scene 4.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Returns a level that is already past its mission screen.
	/// </summary>
	static GameSetup Playing ()
	{
		GameSetup setup = Play.Level ();
		Play.Run ("click btn_Play");
		return setup;
	}

	[Fact]
	public void Level_opens_on_the_mission_with_the_truck_frozen_and_painted_as_picked ()
	{
		// The pick is stored in ObjectRotation.selectCount before the scene loads, and pick 2
		// shows as the green texture on the truck material.
		GameSetup setup = Play.Level (truckPick: 2);
		Assert.True (setup.missionStatementDialogue.activeSelf);
		Assert.False (setup.vehicleControls.activeSelf || setup.gamePlayBar.activeSelf || setup.gamePlaybuttons [0].activeSelf);
		Assert.False (setup.transport.GetComponent<CarController> ().enabled || setup.transport.GetComponent<Rotation> ().enabled);
		Assert.True (setup.transport.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (setup.transport.GetComponent<AudioSource> ().enabled);
		Assert.Equal (100, PlayerPrefs.GetInt ("Cash"));
		Assert.Same (Resources.Load ("green"), setup.truckMaterial.mainTexture);
	}

	[Fact]
	public void Play_shows_the_level_number_for_2_seconds_restarts_the_countdown_and_frees_the_truck ()
	{
		GameSetup setup = Play.Level ();
		// Waiting a second before play lets the countdown run, so the full 120/120 shows that play
		// restarts it.
		Play.Run ("wait 1", "click btn_Play");
		Assert.False (setup.missionStatementDialogue.activeSelf);
		Assert.True (setup.levelNoSprite.activeSelf);
		Assert.Equal ("120/120", setup.timeText.text);
		Assert.True (setup.transport.GetComponent<CarController> ().enabled && setup.transport.GetComponent<Rotation> ().enabled);
		Assert.False (setup.transport.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (setup.vehicleControls.activeSelf && setup.gamePlayBar.activeSelf && setup.gamePlaybuttons [0].activeSelf);
		Play.Run ("wait 2");
		Assert.False (setup.levelNoSprite.activeSelf);
	}

	[Fact]
	public void HUD_shows_the_rounded_padded_time_the_cash_and_the_level_number ()
	{
		GameSetup setup = Playing ();
		// 45.6 seconds shows as 046: rounded up, padded to three digits and set against the 120
		// second limit.
		setup.timePassed = 45.6f;
		Play.Frame ();
		Assert.Equal ("046/120", setup.timeText.text);
		Assert.Equal ("$ 100", setup.cashText.text);
		Assert.Equal ("LEVEL 1", setup.levelText.text);
	}

	[Fact]
	public void Pause_stops_time_with_the_banner_and_resume_undoes_it_and_escape_pauses_only_while_playing ()
	{
		GameSetup setup = Play.Level ();
		// Escape on the mission screen does nothing; it pauses only once play has been clicked.
		Play.Run ("key Escape");
		Assert.False (setup.pauseDialogue.activeSelf);
		Play.Run ("click btn_Play", "click btn_Pause");
		// The pause sets time scale to 0, so a second of waiting leaves timePassed unchanged; it
		// also disables the controller and shows the banner, which resume hides again.
		float timeLeft = setup.timePassed;
		Play.Run ("wait 1");
		Assert.Equal (timeLeft, setup.timePassed);
		Assert.True (setup.pauseDialogue.activeSelf && MoPubAds.isBannerShown);
		Assert.False (setup.transport.GetComponent<CarController> ().enabled);
		Play.Run ("click btn_Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (setup.pauseDialogue.activeSelf || MoPubAds.isBannerShown);
		Assert.True (setup.transport.GetComponent<CarController> ().enabled);
		Play.Run ("key Escape");
		Assert.True (setup.pauseDialogue.activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void Countdown_at_zero_shows_time_up_with_the_fail_sound_and_the_ad_and_stops_time ()
	{
		GameSetup setup = Playing ();
		// The 120 second countdown has not run out at 119.5 seconds but has after another second;
		// time-up hides the play bar, plays fail, shows the game end interstitial and stops time.
		Play.Run ("wait 119.5");
		Assert.False (setup.timeUpDialogue.activeSelf);
		Play.Run ("wait 1");
		Assert.True (setup.timeUpDialogue.activeSelf);
		Assert.False (setup.crashDialogue.activeSelf || setup.gamePlayBar.activeSelf);
		Assert.Equal ("fail", setup.audio.lastOneShot.name);
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.lastShownAd);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void Crash_and_game_over_each_show_their_dialog ()
	{
		GameSetup setup = Playing ();
		// Setting the flag and rendering one frame is enough to open the dialog; a fresh level is
		// started for the game-over half so the crash does not carry over.
		setup.isCrashed = true;
		Play.Frame ();
		Assert.True (setup.crashDialogue.activeSelf);
		Assert.False (setup.gameOverDialogue.activeSelf || setup.timeUpDialogue.activeSelf);
		Assert.Equal (0, Time.timeScale);
		setup = Playing ();
		setup.gameOver = true;
		Play.Frame ();
		Assert.True (setup.gameOverDialogue.activeSelf);
		Assert.False (setup.crashDialogue.activeSelf);
	}

	[Fact]
	public void Level_complete_shows_success_and_raises_but_never_lowers_the_open_level ()
	{
		GameSetup setup = Playing ();
		setup.isLevelFinish = true;
		Play.Frame ();
		Assert.True (setup.successDialogue.activeSelf);
		Assert.Equal ("complete", setup.audio.lastOneShot.name);
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.lastShownAd);
		// Finishing level 1 stores 1 in LevelOpen; with LevelOpen already at 5, finishing level 1
		// again leaves it at 5, so the value only grows.
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelOpen"));
		PlayerPrefs.SetInt ("LevelOpen", 5);
		Play.Run ("scene 3", "click btn_Play");
		Play.Setup ().isLevelFinish = true;
		Play.Frame ();
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void Next_restart_and_main_load_their_scenes ()
	{
		Play.Level ();
		// Next goes from scene 3 to 4, which shows LEVEL 2; restart reloads scene 4 and shows the
		// game end ad, and main returns to the menu in scene 0.
		Play.Run ("click btn_next");
		Assert.Equal (4, Application.loadedLevel);
		Assert.Equal ("LEVEL 2", Play.Setup ().levelText.text);
		Play.Run ("click btn_restart");
		Assert.Equal (4, Application.loadedLevel);
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.lastShownAd);
		Play.Run ("click btn_main");
		Assert.Equal (0, Application.loadedLevel);
		Assert.NotNull (Object.FindObjectOfType<MainMenu> ());
	}
}
