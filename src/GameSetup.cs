/*
 * Runs one level's session: Start loads the truck textures and sounds, applies the chosen truck
 * texture and opens the mission dialogue with play paused. Each frame, Update counts down the
 * timer, refreshes the HUD, copies the static pauseActive flag onto the truck's driving, physics
 * and audio components, and ends the level on timeout, crash, game over or finish. The button
 * handlers change pauseActive and Time.timeScale together, so the frame loop and the dialogues
 * stay in step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameSetup : MonoBehaviour
{
    public GameObject gamePlayBar;
    public GameObject successDialogue;
    public GameObject timeUpDialogue;
    public GameObject missionStatementDialogue;
    public GameObject pauseDialogue;
    public GameObject levelNoSprite;
    public GameObject crashDialogue;
    public GameObject gameOverDialogue;
    public GameObject vehicleControls;
    public GameObject miniMap, truckIcon, parkingIcon;

    public Text timeText;
    public Text cashText;
    public Text successcashText;
    public Text levelText;
    public GameObject[] gamePlaybuttons;

    public float maxTime;
    public float timePassed;
    bool timeUp;

    public GameObject[] cars;
    public GameObject transport;
    public GameObject transportBackPart;
    public bool isLevelFinish, isCrashed, gameOver;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start sets it back to true for each level.
    /// </summary>
    public static bool pauseActive;

    AudioSource audioSource;
    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip buttonSound;
    public Texture[] truckTextures;
    public Material truckMaterial;

    public AudioSource carAudioSource;

	void Awake ()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.hideBanner();
    }

    void Start()
    {
        Debug.Log("Selcet Count" + ObjectRotation.selectCount);
        // These loads replace whatever material, textures and clips were assigned in the
        // inspector; a missing resource becomes null through the as cast.
        truckMaterial = Resources.Load("tractor") as Material;
        truckTextures = new Texture[4];
        truckTextures[0] = Resources.Load("original") as Texture;
        truckTextures[1] = Resources.Load("blue") as Texture;
        truckTextures[2] = Resources.Load("green") as Texture;
        truckTextures[3] = Resources.Load("red") as Texture;
        // Resets the time scale, because the previous scene may have been left with it at 0 by a
        // pause, failure or success.
        Time.timeScale = 1;
        timePassed = maxTime;
        // The level opens paused, and btn_Play clears the flag once the mission dialogue is
        // dismissed.
        pauseActive = true;
        timeUp = false;
        isCrashed = false;
        gameOver = false;
        foreach (GameObject button in gamePlaybuttons)
        {
            button.SetActive(false);
        }
        missionStatementDialogue.SetActive(true);
        gamePlayBar.SetActive(false);
        // Cash is set back to 100 every time a level starts.
        PlayerPrefs.SetInt("Cash", 100);
        levelComplete = Resources.Load("complete") as AudioClip;
        levelFail = Resources.Load("fail") as AudioClip;
        buttonSound = Resources.Load("button") as AudioClip;

        // Only the texture whose index equals ObjectRotation.selectCount is applied; a count
        // outside 0 to 3 leaves the material's current texture in place.
        for (int i = 0; i < truckTextures.Length; i++)
        {
            if (ObjectRotation.selectCount == i)
            {
                truckMaterial.mainTexture = truckTextures[i];
            }
        }
    }

    void Update()
    {
        // While timeScale is 0, deltaTime is 0, so the countdown freezes during pause and after
        // the level ends.
        timePassed -= Time.deltaTime;
        // For example, 45.6 seconds left out of 120 shows "046/120".
        timeText.text = Mathf.Round(timePassed).ToString("000") + "/" + maxTime.ToString("000");
        cashText.text = "$ " + PlayerPrefs.GetInt("Cash");
        // The displayed level is the scene index minus 2, so scene 3 shows LEVEL 1.
        levelText.text = "LEVEL " + (Application.loadedLevel - 2);
        // The pause state is applied again on every frame, not just when it changes; while paused,
        // the truck is kinematic and its controller, rotation and audio are off.
        if (pauseActive)
        {
            transport.GetComponent<CarController>().enabled = false;
            transport.GetComponent<Rotation>().enabled = false;
            transport.GetComponent<Rigidbody>().isKinematic = true;
            transport.GetComponent<AudioSource>().enabled = false;

            if (miniMap)
            {
                miniMap.SetActive(false);
                truckIcon.SetActive(false);
                parkingIcon.SetActive(false);
            }
            levelNoSprite.SetActive(false);
            vehicleControls.SetActive(false);
            gamePlayBar.SetActive(false);
            foreach (GameObject button in gamePlaybuttons)
            {
                button.SetActive(false);
            }
        }
        else if (!pauseActive && !GamePlay.isLoadingSand && !GamePlay.isUnLoadingSand)
        {
            transport.GetComponent<CarController>().enabled = true;
            transport.GetComponent<Rotation>().enabled = true;
            transport.GetComponent<Rigidbody>().isKinematic = false;
            transport.GetComponent<AudioSource>().enabled = true;

            if (miniMap)
            {
                miniMap.SetActive(true);
                truckIcon.SetActive(true);
                parkingIcon.SetActive(true);
            }
            vehicleControls.SetActive(true);
            gamePlayBar.SetActive(true);
            foreach (GameObject button in gamePlaybuttons)
            {
                button.SetActive(true);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !pauseActive)
        {
            btn_Pause();
        }
        // This only acts while unpaused, and it sets pauseActive, so it fires once per level. A
        // crash takes precedence over game over, and game over takes precedence over timeout.
        if (timePassed <= 0 && !timeUp || isCrashed || gameOver)
        {
            if (!pauseActive)
            {
                timeUp = true;
                Time.timeScale = 0;
                gamePlayBar.SetActive(false);
                if (isCrashed)
                {
                    crashDialogue.SetActive(true);
                }
                else if (gameOver)
                {
                    gameOverDialogue.SetActive(true);
                }
                else if (timePassed <= 0)
                {
                    timeUpDialogue.SetActive(true);
                }
                pauseActive = true;
                audio.PlayOneShot(levelFail);
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
                Debug.Log("TimeUp");
            }
        }
        if (isLevelFinish && !pauseActive)
        {
            Time.timeScale = 0;
            pauseActive = true;
            successDialogue.SetActive(true);
            audio.PlayOneShot(levelComplete);
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            // LevelOpen only ever grows: finishing scene 5 stores 3 unless a higher value is
            // already saved.
            if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel - 2)
            {
                PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel - 2);
            }
        }
    }

    /// <summary>
    /// Stops time, shows the pause dialogue and shows the banner; btn_Resume reverses each of these
    /// steps.
    /// </summary>
    public void btn_Pause()
    {
        audio.PlayOneShot(buttonSound);
        Time.timeScale = 0;
        pauseActive = true;
        pauseDialogue.SetActive(true);
		MoPubAds.showBanner();

    }
    public void btn_Resume()
    {
        Time.timeScale = 1;
		MoPubAds.hideBanner();
        pauseActive = false;
        audio.PlayOneShot(buttonSound);
        pauseDialogue.SetActive(false);
    }

    public void btn_Play()
    {
        audio.PlayOneShot(buttonSound);
        levelNoSprite.SetActive(true);
        // WaitForSeconds counts scaled time, so the level number stays on screen longer if time is
        // stopped within the two seconds.
        StartCoroutine(LevelDelay(2.0f));
        pauseActive = false;
        // The countdown keeps draining during the mission dialogue because timeScale is 1 there,
        // so it is refilled here.
        timePassed = maxTime;
        missionStatementDialogue.SetActive(false);
    }

    IEnumerator LevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        levelNoSprite.SetActive(false);
    }

    public void btn_main()
    {
        audio.PlayOneShot(buttonSound);
        Application.LoadLevel(0);
    }

    public void btn_next()
    {
        audio.PlayOneShot(buttonSound);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void btn_restart()
    {
        audio.PlayOneShot(buttonSound);
        // Reloading the current scene runs Start again, which resets the timer, cash and pause
        // state.
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Application.LoadLevel(Application.loadedLevel);
    }
}
