/*
 * Resets the static state that outlives scene loads, such as player prefs, menu and selection
 * flags, ad records, quit and URL records and time scale, and then starts the host. Tests type
 * commands into the host through Run.
 */
using UnityEngine;

// Starts the example host afresh for a test and types its commands.
static class Play
{
	public static void Start (bool touch = false)
	{
		PlayerPrefs.DeleteAll ();
		MainMenu.isBack = false;
		ObjectRotation.selectCount = 0;
		MoPubAds.loadedAds.Clear ();
		MoPubAds.isBannerReady = MoPubAds.isBannerShown = false;
		MoPubAds.lastShownAd = Application.openedURL = null;
		Application.isQuitting = false;
		Time.timeScale = 1;
		Program.Start (touch);
	}

	public static GameSetup Level (bool touch = false, int truckPick = 0)
	{
		Start (touch);
		// The pick is set after Start and before scene 3 loads, so the new level reads it.
		ObjectRotation.selectCount = truckPick;
		Run ("scene 3");
		return Setup ();
	}

	public static GameSetup Setup () { return GameObject.Find ("MainCamera").GetComponent<GameSetup> (); }

	public static void Run (params string[] lines)
	{
		foreach (string line in lines) Program.Run (line);
	}

	/// <summary>
	/// Advances one frame of the host's own frame time.
	/// </summary>
	public static void Frame () { Engine.Frame (Program.frameTime); }
}
