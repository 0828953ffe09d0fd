/*
 * Drives the game's on-screen flow: it fades out the loader at start, shows the in-game HUD after
 * a game starts, refreshes that HUD on ammo and shooting events, and runs the end-of-run sequence.
 * Static events from SkierWeaponManager, GlobalStuff and FinishLoadScene are subscribed while the
 * component is enabled. Update polls GlobalStuff.instance every frame. When the skier is dead or
 * busted during "playing", it runs the end sequence once: it credits coins, swaps screens, tweens
 * the camera, stores and reports a new best score, and pauses time.
 */
using System.Collections;
using UnityEngine;

public class GUIManager : MonoBehaviour {

    public RandomElementsGenerator ammoGenerator;

    public UILabel distanceLabel;
	
	public GUIScreenSwitcher 	bustedSwitcher,
								loaderSwitcher,
								loaderMegoSwitcher,
								homeSwitcher,
								gamingSwitcher;

	public UILabel totalMetersLabel,
				   moneyMeters;

	public AudioClip reloadAmmoFX;

	public TweenScale newBestAnimation;
	
	/// <summary>
	/// Subscriptions are paired with removals in OnDisable so the static events never hold a
	/// handler of a disabled or destroyed component.
	/// </summary>
	private void OnEnable() {

        SkierWeaponManager.NewAmmo += this.NewAmmo;
        SkierWeaponManager.Shoot += Shoot;

		GlobalStuff.GameStarted += GameStarted;
		
		FinishLoadScene.SceneLoaded += SceneLoaded;
	}
	
	private void OnDisable() {

        SkierWeaponManager.NewAmmo -= this.NewAmmo;
        SkierWeaponManager.Shoot -= Shoot;

		GlobalStuff.GameStarted -= GameStarted;
		
		FinishLoadScene.SceneLoaded -= SceneLoaded;
	}
	
	private void SceneLoaded() {
	}
	
	/// <summary>
	/// Start runs as a coroutine: after half a second it fades the loader's alpha from 1 to 0, then
	/// shows the second loader screen.
	/// </summary>
	private IEnumerator Start() {
		yield return new WaitForSeconds(.5f);
		
        loaderSwitcher.GetComponent<TweenAlpha>().from = 1; 
        loaderSwitcher.GetComponent<TweenAlpha>().to = 0;
        loaderSwitcher.GetComponent<TweenAlpha>().Play();
		
        loaderMegoSwitcher.Show(true);
    }

    private void GameStarted() {

        // A weapon ID of -1 means no weapon is selected, so ammo pickups are only generated when
        // one is.
        GlobalStuff.instance.currentWeaponID = WeaponGUIRefresh.CurrentWeaponID();

        if (GlobalStuff.instance.currentWeaponID != -1) {
            ammoGenerator.enabled = true;
        }
        else {
            ammoGenerator.enabled = false;
        }

        // The HUD appears 2 seconds after the start; Refresh is broadcast before Show so its
        // labels are current when it becomes visible.
        StartCoroutine(ShowGamingGUIDelayed(2));

    }

    private IEnumerator ShowGamingGUIDelayed(float delay) {
        yield return new WaitForSeconds(delay);
        gamingSwitcher.BroadcastMessage("Refresh");
        gamingSwitcher.Show(true);
    }

    private void NewAmmo() {
        MonophonicTracks.instance.Play(reloadAmmoFX, 2);
        // Ammo is set to exactly 3, replacing any remaining count rather than adding to it.
        PlayerPrefs.SetInt("ammo", 3);
        gamingSwitcher.BroadcastMessage("Refresh");
    }
	
	private void Shoot() {
		gamingSwitcher.BroadcastMessage("Refresh");
	}
 
    /// <summary>
    /// Converts the run's distance to coins and adds them to the stored total. For example, 1000 m
    /// gives 1000*0.08 + 1000²*0.00015 = 230 coins, shown as "+230". It is only reached from the
    /// once-per-run end branch in Update, so coins are credited once per run.
    /// </summary>
    private void RefreshBustedGUI() {

        totalMetersLabel.text = GlobalStuff.instance.skierPhysicsProperties.distance.ToString("N0") + " mts";

        int coinsEarned = GlobalStuff.MetersToCoins(GlobalStuff.instance.skierPhysicsProperties.distance);

        moneyMeters.text = "+" + coinsEarned.ToString("N0");

        int coinsNow = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins",  coinsNow + coinsEarned);
    

    }

    private void Update() {
		
		// Written every frame, including after the run has ended.
		distanceLabel.text = GlobalStuff.instance.skierPhysicsProperties.distance.ToString("N0") + " mts";

        if (GlobalStuff.instance.skierProperties.life <= 0 || GlobalStuff.instance.busted) {
            // Setting gameStatus to "ended" first makes this block run only once, even though the
            // death condition stays true on later frames.
            if (GlobalStuff.instance.gameStatus == "playing") {

                GlobalStuff.instance.gameStatus = "ended";

                RefreshBustedGUI();

                gamingSwitcher.Hide(true);
                bustedSwitcher.Show(true);
                bustedSwitcher.BroadcastMessage("Play");

                MonophonicTracks.instance.BroadcastMessage("EndMusic");

                // Following is switched off so it does not fight the tween that moves the camera
                // to the tagged end transform.
                GlobalStuff.instance.mainCamera.GetComponent<FollowObjectPosition>().enabled = false;
                TweenTransform cameraTweenTransform = GlobalStuff.instance.mainCamera.GetComponent<TweenTransform>();
                cameraTweenTransform.from = GlobalStuff.instance.mainCamera.transform;
                cameraTweenTransform.to = GameObject.FindGameObjectWithTag("EndCameraTransform").transform;
                cameraTweenTransform.Play(true);

                // PlayerPrefs.GetFloat returns 0 for a missing key, so on a fresh save any
                // positive distance counts as a new best.
                if (GlobalStuff.instance.skierPhysicsProperties.distance > PlayerPrefs.GetFloat("best-score")) {

                    print("new best score! " + GlobalStuff.instance.skierPhysicsProperties.distance + " > " + PlayerPrefs.GetFloat("best-score"));

                    PlayerPrefs.SetFloat("best-score", GlobalStuff.instance.skierPhysicsProperties.distance);
                    newBestAnimation.Play();

                    // google play services
                    bool byInternetAndAuthentication = GooglePlayServicesSingleton.autenticated && InternetConection.online;

                    // sync with google play
                    if (byInternetAndAuthentication) { // authenticated and online
                        // The score is truncated to int. A failed report, or being offline or
                        // unauthenticated, clears the in-sync flag, so
                        // GameDataLoader.SyncGPlayAchievements resends it on a later start.
                        Social.ReportScore((int)PlayerPrefs.GetFloat("best-score"), "LEADERBOARD_BEST_SCORE_ID", (bool success) => {
                            if (!success) {
                                PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
                            }
                        });
                    }
                    else {
                        PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
                    }

                }
                else {
                    // With no new best, the animation is rewound and disabled so it is not shown.
                    newBestAnimation.ResetToBeginning();
                    newBestAnimation.enabled = false;
                }

                // A time scale of 0 freezes scaled-time updates, including WaitForSeconds in
                // coroutines, until something restores it.
                Time.timeScale = 0;

            }
        }
		
    }
	
}
