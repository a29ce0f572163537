/*
 * Checks the main menu scene: the ads it loads and shows, the play button, the exit dialog that
 * Escape opens and the two buttons that open URLs. Each test calls Play.Start, which resets prefs,
 * the static ad state and the quit and URL records, and then finds the MainMenu in the loaded
 * scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static MainMenu Menu ()
	{
		Play.Start ();
		return Object.FindObjectOfType<MainMenu> ();
	}

	[Fact]
	public void Menu_opens_with_the_banner_and_shows_the_game_end_ad_once_play_was_pressed ()
	{
		Menu ();
		Assert.True (MoPubAds.isBannerShown);
		// Both interstitials are loaded on open, game end first, and neither is shown until the
		// player has pressed play and come back to scene 0.
		Assert.Equal (new [] { MoPubAds._interstitialOnGpEndId, MoPubAds._interstitialOnExit }, MoPubAds.loadedAds);
		Assert.Null (MoPubAds.lastShownAd);
		Play.Run ("click btn_play", "scene 0");
		Assert.Equal (MoPubAds._interstitialOnGpEndId, MoPubAds.lastShownAd);
	}

	[Fact]
	public void Play_sounds_the_button_and_loads_the_next_scene ()
	{
		AudioSource sound = Menu ().audio;
		Play.Run ("click btn_play");
		Assert.Equal ("button", sound.lastOneShot.name);
		Assert.Equal (1, Application.loadedLevel);
		// Loading scene 1 removes the menu's objects, so play can no longer be found.
		Assert.Null (GameObject.Find ("play"));
	}

	[Fact]
	public void Escape_opens_the_exit_dialog_once_no_closes_it_and_yes_quits ()
	{
		MainMenu menu = Menu ();
		Play.Run ("key Escape");
		Assert.True (menu.exitDialogue.activeSelf);
		Assert.False (menu.play.activeSelf || menu.feedback_btn.activeSelf || menu.moreapps.activeSelf);
		Assert.Equal (MoPubAds._interstitialOnExit, MoPubAds.lastShownAd);
		// Clearing the record lets the second Escape show that no further ad appears while the
		// dialog is open.
		MoPubAds.lastShownAd = null;
		Play.Run ("key Escape");
		Assert.Null (MoPubAds.lastShownAd);
		Play.Run ("click btn_no");
		Assert.False (menu.exitDialogue.activeSelf);
		Assert.True (menu.play.activeSelf && menu.feedback_btn.activeSelf && menu.moreapps.activeSelf);
		Assert.False (Application.isQuitting);
		Play.Run ("click btn_yes");
		// Yes quits, which the host records in Application.isQuitting.
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void Feedback_opens_a_feedback_mail ()
	{
		Menu ();
		Play.Run ("click feedback");
		Assert.StartsWith ("mailto:", Application.openedURL);
		Assert.Contains ("subject=", Application.openedURL);
	}

	[Fact]
	public void More_apps_opens_the_store_page ()
	{
		Menu ();
		Play.Run ("click more_apps");
		Assert.StartsWith ("https://play.google.com/store/apps/developer?id=", Application.openedURL);
	}
}
