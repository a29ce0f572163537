/*
 * Runs the main menu: Awake sets up the banner and preloads two interstitials, and Start shows the
 * banner plus an interstitial when returning from play. Escape opens an exit dialogue that btn_no
 * closes and btn_yes confirms; the other buttons send feedback, open a store page or start play.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public GameObject exitDialogue;
    public GameObject play;
    public GameObject feedback_btn, moreapps;
    /// <summary>
    /// Static, so it survives scene loads; btn_play sets it, so later menu visits show the
    /// gameplay-end ad.
    /// </summary>
    public static bool isBack = false;

    bool exitActive;
    AudioSource audioSource;
    public AudioClip buttonSound;

	void Awake ()
{
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
        
}

    void Start()
    {
		MoPubAds.showBanner();
		if(isBack)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}

        exitActive = false;
        if (audio)
        {
            audioSource = audio;
        }
        buttonSound = Resources.Load("button") as AudioClip;
    }

    void Update()
    {
        // exitActive stops repeated Escape presses from reopening the dialogue or showing the ad
        // again until btn_no resets it.
        if (Input.GetKeyDown(KeyCode.Escape) && !exitActive)
        {
            exitActive = true;
            exitDialogue.SetActive(true);
            play.SetActive(false);
            feedback_btn.SetActive(false);
            moreapps.SetActive(false);
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
        }
    }

    public void feedback()
    {
        audio.PlayOneShot(buttonSound);
       AGameUtils.SendFeedbackMail();
    }

    public void btn_play()
    {
        audio.PlayOneShot(buttonSound);
        isBack = true;
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void btn_no()
    {
        exitActive = false;
        exitDialogue.SetActive(false);
        play.SetActive(true);
        feedback_btn.SetActive(true);
        moreapps.SetActive(true);
    }

    public void more_apps()
    {
        audio.PlayOneShot(buttonSound);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");        
    }

    public void btn_yes()
    {
        Application.Quit();
    }

    
}
