/*
 * Keeps the PlayerPrefs save in a usable state and syncs it with Google Play. Awake decides
 * whether to rewrite the item catalog: on the first run, when forceReset is set, or when the
 * stored version differs from 11. On the first run it also clears player progress. ResetItemsData
 * writes the catalog (achievement, weapon and upgrade names, descriptions, prices and counts).
 * ResetMoneyAndBoughtItems reads those counts to clear progress, so the catalog must be written
 * first. Start then reports unlocked achievements and the best score if the in-sync flag is unset.
 */
using UnityEngine;

public class GameDataLoader : MonoBehaviour {

    /// <summary>
    /// Rewrites only the catalog; coins, purchases and unlocks are kept.
    /// </summary>
    public bool forceReset = false;
	/// <summary>
	/// Applied after the catalog branch on any launch, in addition to whichever branch ran.
	/// </summary>
	public bool resetMoneyAndBoughtItems = false;

	/// <summary>
	/// Coin balance given whenever progress is reset.
	/// </summary>
	public int initMoney;

    private void Awake() {

        // GetInt returns 0 for a missing key, so a fresh install takes this branch. ResetItemsData
        // runs before ResetMoneyAndBoughtItems because the latter loops up to the stored weapon-#,
        // upgrade-# and achievement-# counts; in the reverse order those would read 0 and no flags
        // would be cleared.
        if (PlayerPrefs.GetInt("isNotFirstTime_v1") != 1) { // is first time
            print("Is first time");
            PlayerPrefs.SetFloat("best-score", 0);
            ResetItemsData();
            ResetMoneyAndBoughtItems();
        }
        else if (forceReset) {
            ResetItemsData();
        }
        else
        {
            // version changed -> this could be upgraded to allow versioning changes without deleting player scores
            // and shooped stuff
            if (PlayerPrefs.GetInt("version") != 11)
            {        
                // On a version mismatch only the catalog is rewritten, so coins and bought flags
                // survive. The in-sync flag is also cleared, which forces a resend to Google Play
                // in Start.
                ResetItemsData();
            }
        }

		if (resetMoneyAndBoughtItems)
        {
			ResetMoneyAndBoughtItems();
        }

    }

    /// <summary>
    /// Start runs after every Awake, so the catalog keys read by the sync exist by then.
    /// </summary>
    private void Start() {

        // google play services
        SyncGPlayAchievements();

    }

	/// <summary>
	/// Clears player progress: best score to 0, coins to initMoney, every bought, selected and
	/// unlocked flag to 0, and the store, tutorial and ammo values to 0.
	/// </summary>
	public void ResetMoneyAndBoughtItems() {

        Debug.Log("ResetMoneyAndBoughtItems!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        PlayerPrefs.SetFloat("best-score", 0);
		
		PlayerPrefs.SetInt("coins", initMoney);
		
		// Loop bounds come from the stored counts; if a count is missing it reads 0 and that loop
		// is skipped.
		for (int i = 0; i < PlayerPrefs.GetInt("weapon-#"); i++) {
			PlayerPrefs.SetInt("weapon-" + i + "-bought", 0);
			PlayerPrefs.SetInt("weapon-" + i + "-selected", 0);
		}
		
		for (int i = 0; i < PlayerPrefs.GetInt("upgrade-#"); i++) {
			PlayerPrefs.SetInt("upgrade-" + i + "-bought", 0);
			PlayerPrefs.SetInt("upgrade-" + i + "-selected", 0);
		}
		
		for (int i = 0; i < PlayerPrefs.GetInt("achievement-#"); i++) {
			PlayerPrefs.SetInt("achievement-" + i + "-unlocked", 0);
		}

        PlayerPrefs.SetInt("store-unlocked", 0);
		
		PlayerPrefs.SetInt("slide-tutorial-shown", 0);
		
		PlayerPrefs.SetInt("ammo", 0);
		
	}

	/// <summary>
	/// Static, so other code can rewrite the catalog without an instance of this component.
	/// </summary>
	public static void ResetItemsData() {

        Debug.Log("Reset Data!");

        //marker to tell we have session stored
        PlayerPrefs.SetInt("isNotFirstTime_v1", 1);
        // This value must equal the one compared in Awake, or the catalog is rewritten on every
        // launch.
        PlayerPrefs.SetInt("version", 11);
		
		// The count must cover the entries 0 to 15 written below, because sync and reset loops
		// stop at it.
		PlayerPrefs.SetInt("achievement-#", 16);
		
		for (int i = 0; i < 5; i++) {
			// Achievements 0 to 4 get distance goals of 2^(i+9): i=0 gives "Reach 512 mts" and i=4
			// gives "Reach 8192 mts".
			PlayerPrefs.SetString("achievement-"+i+"-description", "Reach " + Mathf.Pow(2, i + 9) + " mts");
		}

		PlayerPrefs.SetString("achievement-0-name", "Richard Kimble");
        // The gplay string is the identifier that SyncGPlayAchievements passes to
        // Social.ReportProgress.
        PlayerPrefs.SetString("achievement-0-gplay", "ACHIEVEMENT_0_ID");

		PlayerPrefs.SetString("achievement-1-name", "Frank Morris");
        PlayerPrefs.SetString("achievement-1-gplay", "ACHIEVEMENT_1_ID");

		PlayerPrefs.SetString("achievement-2-name", "Ray Breslin");
        PlayerPrefs.SetString("achievement-2-gplay", "ACHIEVEMENT_2_ID");

		PlayerPrefs.SetString("achievement-3-name", "John Dillinger");
        PlayerPrefs.SetString("achievement-3-gplay", "ACHIEVEMENT_3_ID");

		PlayerPrefs.SetString("achievement-4-name", "Harry Houdini");
        PlayerPrefs.SetString("achievement-4-gplay", "ACHIEVEMENT_4_ID");
		
		PlayerPrefs.SetString("achievement-5-name", "Psycho Killer");
		PlayerPrefs.SetString("achievement-5-description", "Get rid of 5 or more policemen with a single shot");
        PlayerPrefs.SetString("achievement-5-gplay", "ACHIEVEMENT_5_ID");
		
		PlayerPrefs.SetString("achievement-6-name", "Eco-Unfriendly");
		PlayerPrefs.SetString("achievement-6-description", "Hit 50 trees");
        PlayerPrefs.SetString("achievement-6-gplay", "ACHIEVEMENT_6_ID");
		
		PlayerPrefs.SetString("achievement-7-name", "Horsing Around");
		PlayerPrefs.SetString("achievement-7-description", "Hit 10 horses");
        PlayerPrefs.SetString("achievement-7-gplay", "ACHIEVEMENT_7_ID");
		
		PlayerPrefs.SetString("achievement-8-name", "Serious Horsing");
		PlayerPrefs.SetString("achievement-8-description", "Hit 20 horses");
        PlayerPrefs.SetString("achievement-8-gplay", "ACHIEVEMENT_8_ID");
		
		PlayerPrefs.SetString("achievement-9-name", "Hippie Hater");
		PlayerPrefs.SetString("achievement-9-description", "Hit 10 tents");
        PlayerPrefs.SetString("achievement-9-gplay", "ACHIEVEMENT_9_ID");
		
		PlayerPrefs.SetString("achievement-10-name", "Bad Neighbour");
		PlayerPrefs.SetString("achievement-10-description", "Hit 10 houses");
        PlayerPrefs.SetString("achievement-10-gplay", "ACHIEVEMENT_10_ID");

        PlayerPrefs.SetString("achievement-11-name", "Ice Ballet");
        PlayerPrefs.SetString("achievement-11-description", "Slide through 15 ice surfaces");
        PlayerPrefs.SetString("achievement-11-gplay", "ACHIEVEMENT_11_ID");

        PlayerPrefs.SetString("achievement-12-name", "Animals were harmed");
        PlayerPrefs.SetString("achievement-12-description", "Hit 20 animals");
        PlayerPrefs.SetString("achievement-12-gplay", "ACHIEVEMENT_12_ID");

        PlayerPrefs.SetString("achievement-13-name", "Cryptozoology");
        PlayerPrefs.SetString("achievement-13-description", "Find the Yeti");
        PlayerPrefs.SetString("achievement-13-gplay", "ACHIEVEMENT_13_ID");
        
		PlayerPrefs.SetString("achievement-14-name", "Oh deer god");
		PlayerPrefs.SetString("achievement-14-description", "Hit 10 deers");
        PlayerPrefs.SetString("achievement-14-gplay", "ACHIEVEMENT_14_ID");
		
		PlayerPrefs.SetString("achievement-15-name", "Worst party ever");
		PlayerPrefs.SetString("achievement-15-description", "Ruin a concert");
        PlayerPrefs.SetString("achievement-15-gplay", "ACHIEVEMENT_15_ID");
		
		// These counts bound the reset loops and must match the indexed entries below: 0 to 4 for
		// weapons and 0 to 3 for upgrades.
		PlayerPrefs.SetInt("weapon-#", 5);
		PlayerPrefs.SetInt("upgrade-#", 4);
		
		PlayerPrefs.SetString("weapon-0-name", "slingshot");
		PlayerPrefs.SetString("weapon-1-name", "Watering Can");
		PlayerPrefs.SetString("weapon-2-name", "pistol");
		PlayerPrefs.SetString("weapon-3-name", "shotgun");
		PlayerPrefs.SetString("weapon-4-name", "bazooka");

        PlayerPrefs.SetString("upgrade-0-name", "dynamite");
		PlayerPrefs.SetString("upgrade-1-name", "bomb vest");
		PlayerPrefs.SetString("upgrade-2-name", "mega pole");
		PlayerPrefs.SetString("upgrade-3-name", "horse power");
		
		PlayerPrefs.SetString("weapon-0-description", "A very ineffective, but noble weapon. Tap to shoot");
		PlayerPrefs.SetString("weapon-1-description", "Tap to grow a tree");
		PlayerPrefs.SetString("weapon-2-description", "Deadly and romantic, a true classic");
		PlayerPrefs.SetString("weapon-3-description", "The choice of old school criminals");
		PlayerPrefs.SetString("weapon-4-description", "With big guns comes great responsibility");
		
		PlayerPrefs.SetString("upgrade-0-description", "Start with a big explosion and skip the first part");
		PlayerPrefs.SetString("upgrade-1-description", "Gives you a second chance and looks cool");
		PlayerPrefs.SetString("upgrade-2-description", "The speed of sound is in your hands");
		PlayerPrefs.SetString("upgrade-3-description", "Transform horses into explosions. Really");
		
		// Prices are in coins, the same unit that GlobalStuff.MetersToCoins awards.
		PlayerPrefs.SetInt("weapon-0-price", 10);
		PlayerPrefs.SetInt("weapon-1-price", 1000);
		PlayerPrefs.SetInt("weapon-2-price", 3000);
		PlayerPrefs.SetInt("weapon-3-price", 6000);
		PlayerPrefs.SetInt("weapon-4-price", 10000);
		
		PlayerPrefs.SetInt("upgrade-0-price", 500);
		PlayerPrefs.SetInt("upgrade-1-price", 5000);
		PlayerPrefs.SetInt("upgrade-2-price", 10000);
		PlayerPrefs.SetInt("upgrade-3-price", 20000);

        // google play services
        PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);

    }

    /// <summary>
    /// Runs only when authenticated and online, and only if the in-sync flag is 0 or missing. It
    /// reports every locally unlocked achievement at 100% progress and then the best score. The
    /// flag is set to 1 right after the calls are issued, before their callbacks run.
    /// </summary>
    private void SyncGPlayAchievements() {

        bool byInternetAndAuthentication = GooglePlayServicesSingleton.autenticated && InternetConection.online;

        // sync with google play
        if (byInternetAndAuthentication) { // authenticated and online

            // not in sync
            if (PlayerPrefs.GetInt("achievements-gplay-in-sync") == 0 || !PlayerPrefs.HasKey("achievements-gplay-in-sync")) {

                // in case we have some achievements, check local achievements and sent to google play.
                int achievementsCount = PlayerPrefs.GetInt("achievement-#");

                for (int i = 0; i < achievementsCount; i++) {

                    if (PlayerPrefs.GetInt("achievement-" + i + "-unlocked") == 1) {

                        // The loop index is copied because a C# for-loop variable is shared across
                        // iterations, so a lambda capturing i would print the final value.
                        int achievementIndex = i;

                        // send achievement in case it was not sent yet
                        Social.ReportProgress(PlayerPrefs.GetString("achievement-" + i + "-gplay"), 100, (bool success) => {
                            print("gplay achievement unlocked " + success + " " + PlayerPrefs.GetString("achievement-" + achievementIndex + "-name"));
                        });

                    }

                }

                // send score in case it was not sent yet
                Social.ReportScore((int)PlayerPrefs.GetFloat("best-score"), "LEADERBOARD_BEST_SCORE_ID", (bool success) => {
                    print("best score sync");
                });

                PlayerPrefs.SetInt("achievements-gplay-in-sync", 1);

            }

        }

    }

}
