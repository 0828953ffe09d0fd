/*
 * Runs one xUnit fact per game feature. Each test builds or loads the scene through Play or
 * GameScene, advances simulated time with Engine.Frame, Engine.Run or Play.RunUntil, and then
 * checks PlayerPrefs, UI labels and alphas, object state, and what the Social and
 * GoogleAnalyticsV3 stubs received. G and Skier read through Play.scene on each access. Several
 * tests edit PlayerPrefs between a first Play.Load and Play.Load(false), and their later
 * assertions rely on the second load reading those edits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One short test for each job the game offers.
public class JobTests
{
	static GlobalStuff G { get { return Play.scene.globalStuff; } }
	static SkierPhysicsProperties Skier { get { return G.skierPhysicsProperties; } }

	[Fact]
	public void FirstLaunchSetsUpSaveDataAndForceResetRestoresItemData()
	{
		Play.Load();
		Assert.Equal(11, PlayerPrefs.GetInt("version"));
		Assert.Equal("slingshot", PlayerPrefs.GetString("weapon-0-name"));
		Assert.True(PlayerPrefs.HasKey("coins"));
		// Changing the stored price gives ForceReset something to restore; one frame later the
		// first-launch price of 10 is expected back.
		PlayerPrefs.SetInt("weapon-0-price", 1);
		GameScene.Make("Reset", null, Vector3.zero, typeof(ForceReset));
		Engine.Frame();
		Assert.Equal(10, PlayerPrefs.GetInt("weapon-0-price"));
	}

	[Fact]
	public void SignedInOnlineStartSendsUnsyncedAchievementsAndBestScore()
	{
		Play.Load();
		PlayerPrefs.SetInt("achievement-3-unlocked", 1);
		PlayerPrefs.SetFloat("best-score", 700.5f);
		PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
		Play.Load(false);
		Assert.Contains("progress ACHIEVEMENT_3_ID 100", Social.received);
		// The score goes out as a whole number: the stored 700.5 is reported as 700.
		Assert.Contains("score 700 LEADERBOARD_BEST_SCORE_ID", Social.received);
		Assert.Equal(1, PlayerPrefs.GetInt("achievements-gplay-in-sync"));
	}

	[Fact]
	public void LoaderFadesOutAndHandsOverToHome()
	{
		// PlayerPrefs is static and shared by every test, so it is emptied here because this test
		// builds the scene directly instead of through Play.Load.
		PlayerPrefs.DeleteAll();
		GameScene scene = GameScene.Build();
		Engine.Run(0.4f);
		GameObject loader = GameObject.Find("Loader"), logo = GameObject.Find("Logo");
		Assert.Equal(1, Play.Alpha(loader));
		Assert.Equal(941, loader.GetComponent<UIWidget>().width);
		// Run times add up, so the three checks fall 0.4, 1.0 and 1.9 seconds after the build:
		// opaque, partly faded, then gone.
		Engine.Run(0.6f);
		Assert.InRange(Play.Alpha(loader), 0.1f, 0.9f);
		Engine.Run(0.9f);
		Assert.Equal(0, Play.Alpha(loader));
		Assert.Equal(1, Play.Alpha(GameObject.Find("Loader Mego")));
		Assert.Same(scene.home.transform, logo.transform.parent);
		Assert.Equal(new Vector3(0, 200, 0), logo.transform.localPosition);
	}

	[Fact]
	public void ShopShowsItemsBuysSelectsAndGoesBackHome()
	{
		Play.Load();
		PlayerPrefs.SetInt("coins", 600);
		GameScene scene = Play.Load(false);
		Play.Click("Store");
		Engine.Run(0.5f);
		Assert.Equal(1, Play.Alpha(scene.store));
		Assert.Equal(0, Play.Alpha(scene.home));
		Assert.Equal("600", Play.Label(scene.store, "Store Coins"));
		GameObject weapon = GameObject.Find("weapon-0");
		Assert.Equal("slingshot", Play.Label(weapon, "Name"));
		Assert.Equal("10", Play.Label(weapon, "Price"));
		Play.Click("weapon-0");
		Play.Click("upgrade-0");
		// 600 coins less the slingshot at 10 and upgrade-0 at 500 leaves 90; the analytics lines
		// record both prices.
		Assert.Equal(90, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("weapon-0-selected"));
		Assert.Equal(1, PlayerPrefs.GetInt("upgrade-0-bought"));
		Assert.True(weapon.GetComponent<ButtonItem>().enabledUsing.activeSelf);
		Assert.Equal("90", Play.Label(scene.home, "Coins"));
		Assert.Equal(new[] { "Item Bought slingshot 10", "Item Bought dynamite 500" }, GoogleAnalyticsV3.received);
		Play.Click("Back");
		Engine.Run(0.5f);
		Assert.Equal(1, Play.Alpha(scene.home));
		Assert.Equal(0, Play.Alpha(scene.store));
	}

	[Fact]
	public void PlayStartsTheRun()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Engine.Frame();
		Assert.Equal("playing", G.gameStatus);
		Assert.False(scene.skier.rigidbody.isKinematic);
		Assert.Null(scene.mainCamera.transform.parent);
		Assert.Equal(30, scene.mainCamera.camera.fieldOfView);
		Assert.All(scene.audio.GetComponent<BgMusicTracks>().tracks, t => Assert.True(t.isPlaying));
		Engine.Run(6.5f);
		Assert.Equal(0, Play.Alpha(scene.home));
		Assert.Equal(1, Play.Alpha(scene.gaming));
		Assert.Equal(0.6f, scene.mainCamera.camera.backgroundColor.r);
		// The ammo test selects weapon-2 before starting and expects this same generator to be
		// enabled.
		Assert.False(GameObject.Find("Ammo Generator").GetComponent<RandomElementsGenerator>().enabled);
	}

	[Fact]
	public void SkierRunsDownTheSlopeAndMegaPolePushesHarder()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Engine.Run(3);
		float plain = Skier.distance;
		Assert.True(plain > 30 && Skier.speed > 10);
		Assert.Equal(plain.ToString("N0") + " mts", Play.Label(scene.gaming, "Distance"));
		// The skier must stay on the ground plane, within 0.05 of y = 0, while running.
		Assert.InRange(scene.skier.transform.position.y, -0.05f, 0.05f);
		Assert.True(scene.skier.GetComponent<GroundCheck>().grounded);
		Assert.True(scene.skier.GetComponentsInChildren<ParticleSystem>()[0].enableEmission);
		Assert.True(scene.skier.GetComponentsInChildren<Animator>()[0].GetBool("accelerating"));
		// With upgrade-2 bought and the scene reloaded, the same 3 seconds must cover more than 5
		// m beyond the plain run.
		PlayerPrefs.SetInt("upgrade-2-bought", 1);
		Play.Load(false);
		Play.Start();
		Engine.Run(3);
		Assert.True(Skier.distance > plain + 5);
	}

	[Fact]
	public void SpeedGatesBoostAndTurbo()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Engine.Run(1);
		// Gates are placed at negative z, the direction the skier travels, as the boost's
		// velocity.z below -300 confirms.
		Play.Spawn("Turbo", new Vector3(0, 0, -8));
		Play.RunUntil(() => Skier.turbo, 1);
		Assert.True(Skier.turbo);
		Play.Spawn("Boost", new Vector3(0, 0, -12));
		Play.RunUntil(() => scene.skier.rigidbody.velocity.y > 40, 1);
		// Boost throws the skier upward, with a y speed over 40, as well as forward.
		Assert.True(scene.skier.rigidbody.velocity.z < -300);
	}

	[Fact]
	public void WorldGrowsAroundTheSkierAndWhatLeavesTheViewGoes()
	{
		Play.Load();
		Play.Start();
		Play.RunUntil(() => Skier.distance > 130, 10);
		Engine.Run(1);
		Assert.Equal(-1, G.chunkCoord[0].z);
		Assert.NotEmpty(Play.Active("Tree"));
		GameObject deer = Play.Spawn("Deer", new Vector3(0, 0, -60)), bush = Play.Spawn("Bush", new Vector3(0, 0, 100));
		Engine.Run(0.5f);
		Assert.True(deer.activeSelf);
		// The bush at z = 100 lies behind the start, which the skier has left by over 130 m toward
		// -z, and it is destroyed while the deer at z = -60 stays. Assert.False on a GameObject
		// holds for a destroyed one through Unity's bool conversion.
		Assert.False(bush);
		deer.transform.position = G.skierTransform.position + new Vector3(0, 0, 100);
		Engine.Run(0.5f);
		// Once placed 100 m behind the skier, the deer is deactivated rather than destroyed, since
		// its activeSelf can still be read.
		Assert.False(deer.activeSelf);
	}

	[Fact]
	public void PursuerCatchesTheSkier()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Play.RunUntil(() => G.busted, 60);
		Assert.True(G.busted);
		Assert.Contains(GameObject.FindGameObjectsWithTag("PacoFollower"), p => Vector3.Distance(p.transform.position, scene.skier.transform.position) < 5);
	}

	[Fact]
	public void AmmoPickupThenTapShootsAPursuer()
	{
		GameScene scene = Play.Load();
		PlayerPrefs.SetInt("weapon-2-bought", 1);
		PlayerPrefs.SetInt("weapon-2-selected", 1);
		Play.Start();
		Engine.Run(1);
		Assert.True(GameObject.Find("Ammo Generator").GetComponent<RandomElementsGenerator>().enabled);
		Play.Spawn("Ammo", new Vector3(0, 0, -10));
		Play.RunUntil(() => PlayerPrefs.GetInt("ammo") == 3, 1);
		Engine.Run(1.5f);
		Assert.Equal("3", Play.Label(scene.gaming, "Ammo"));
		Assert.Equal("weapon-2", scene.gaming.GetComponentsInChildren<UISprite>()[0].spriteName);
		GameObject paco = Play.Spawn("Paco", new Vector3(8, 0, 0));
		// Releasing first makes the next SetTouch(true) a fresh press, because the Input stub
		// raises its down flag only on a change from released to held; GetMouseButtonDown is then
		// true for this one frame.
		Input.SetTouch(false);
		Input.SetTouch(true);
		Engine.Frame();
		// One shot costs one ammo, taking it from 3 to 2, and the Paco placed 8 units to the side
		// starts exploding.
		Assert.Equal("2", Play.Label(scene.gaming, "Ammo"));
		Assert.True(paco.GetComponent<ExplodePaco>().exploding);
	}

	[Fact]
	public void ObstaclesAreKnockedOverAndCounted()
	{
		Play.Load();
		Play.Start();
		Engine.Run(1);
		GameObject tree = Play.Spawn("Tree", new Vector3(0, 0, -10));
		GameObject horse = Play.Spawn("Horse", new Vector3(2, 0, -15));
		Play.RunUntil(() => G.horseChoke == 1, 2);
		Assert.Equal(1, G.treeChoke);
		Assert.Equal(1, G.animalChoke);
		Assert.True(tree.GetComponent<ChokeGenerico>().choked);
		Assert.True(tree.transform.position.y > 0.5f);
		Assert.False(horse.GetComponent<NavigateToTarget>().enabled);
		Engine.Frame();
		Assert.False(horse.GetComponent<Animator>().GetBool("walking"));
	}

	[Fact]
	public void DistanceAchievementIsShownReportedAndHidden()
	{
		GameScene scene = Play.Load();
		scene.generators.SetActive(false);
		Play.Start();
		Play.RunUntil(() => PlayerPrefs.GetInt("achievement-0-unlocked") == 1, 40);
		Assert.True(Skier.distance > 512);
		Assert.Equal("Richard Kimble", Play.Label(scene.messagebox, "Title"));
		Assert.Equal("Reach 512 mts", Play.Label(scene.messagebox, "Text"));
		Assert.Contains("progress ACHIEVEMENT_0_ID 100", Social.received);
		Engine.Run(0.5f);
		Assert.Equal(1, Play.Alpha(scene.messagebox));
		// The box is fully shown half a second after the unlock and hidden again 3.5 seconds after
		// it.
		Engine.Run(3);
		Assert.Equal(0, Play.Alpha(scene.messagebox));
	}

	[Fact]
	public void BustedEndsTheRunWithCoinsBestScoreAndEndCamera()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Play.RunUntil(() => G.busted, 60);
		Engine.Run(3);
		float d = Skier.distance;
		int coins = GlobalStuff.MetersToCoins(d);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(d.ToString("N0") + " mts", Play.Label(scene.busted, "Total Meters"));
		Assert.Equal("+" + coins.ToString("N0"), Play.Label(scene.busted, "Money"));
		// Stored coins must equal this run's award alone, and best score must equal the exact
		// distance. The leaderboard gets the distance truncated, as 700.5 became 700 in the sync
		// test.
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(d, PlayerPrefs.GetFloat("best-score"));
		Assert.Contains("score " + (int)d + " LEADERBOARD_BEST_SCORE_ID", Social.received);
		Assert.Equal(1, Play.Alpha(scene.busted));
		Assert.Equal(0, Play.Alpha(scene.gaming));
		Assert.Equal(1, GameObject.Find("New Best").transform.localScale.x);
		Assert.Equal(GameObject.FindGameObjectWithTag("EndCameraTransform").transform.position, scene.mainCamera.transform.position);
		Assert.All(scene.audio.GetComponent<BgMusicTracks>().lpfs, f => Assert.True(f.cutoffFrequency < 3500));
	}

	[Fact]
	public void TracksRandomClipsMuteAndMusicReaction()
	{
		GameScene scene = Play.Load();
		GameObject horse = Play.Spawn("Horse", new Vector3(50, 0, -50));
		AudioSource track5 = scene.audio.GetComponents<AudioSource>()[5];
		Assert.False(track5.isPlaying);
		SmartPool.Despawn(horse);
		Play.Spawn("Horse", new Vector3(50, 0, -50));
		Assert.StartsWith("neigh-", track5.clip.name);
		MonophonicTracks.instance.Play(G.select, 5, 1.1f);
		Assert.Same(G.select, track5.clip);
		Assert.Equal(1.1f, track5.pitch);
		GameObject speaker = GameScene.Make("Speaker", null, Vector3.zero, typeof(AudioSource), typeof(musicReact));
		AudioSource source = speaker.GetComponent<AudioSource>();
		// A clip of 1000 samples, all at 0.5, gives musicReact a constant signal; one frame later
		// the speaker's scale must exceed 20.
		source.clip = new AudioClip { samples = Enumerable.Repeat(0.5f, 1000).ToArray() };
		source.Play();
		Engine.Frame();
		Assert.True(speaker.transform.localScale.x > 20);
		Play.Click("Mute");
		Assert.False(scene.audio.activeSelf);
	}

	[Fact]
	public void EffectsMoveTexturesSpinSirensAndResetTheSky()
	{
		GameScene scene = Play.Load();
		Material ground = GameObject.Find("Ground").renderer.material;
		Vector2 before = ground.GetTextureOffset("_MainTex");
		GameObject water = GameScene.Make("Water", null, Vector3.zero, typeof(Renderer), typeof(UVMove));
		Quaternion siren = scene.firstPaco.transform.GetChild(1).rotation;
		Engine.Run(1);
		Assert.True(ground.GetTextureOffset("_MainTex").y > before.y + 0.1f);
		Assert.True(water.renderer.material.GetTextureOffset("_MainTex2").x > 0);
		Assert.NotEqual(siren.eulerAngles, scene.firstPaco.transform.GetChild(1).rotation.eulerAngles);
		GameObject tank = Play.Spawn("Tank", new Vector3(0, 0, -200));
		scene.mainCamera.camera.backgroundColor = new Color(0, 0, 0);
		// Despawning the tank restores the sky: the background that was set to black goes back to
		// a red of 1.
		SmartPool.Despawn(tank);
		Assert.Equal(1, scene.mainCamera.camera.backgroundColor.r);
	}

	[Fact]
	public void TrailerPlaysItsCinematicAndTheShowcaseCameraTakesAScreenshot()
	{
		TrailerScene.Build();
		Engine.Run(30);
		Assert.False(TrailerScene.cameraDescent.activeSelf);
		Assert.True(TrailerScene.cameraIntro.activeSelf);
		Assert.True(TrailerScene.objective.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ArmFlex4"));
		Engine.Run(15);
		Assert.True(TrailerScene.cameraAfter.activeSelf);
		Assert.Equal(2, TrailerScene.clock.transform.localScale.x);
		Assert.True(TrailerScene.speaker.transform.localScale.x > 1.1f);
		// Deleting the file first means only the F12 press in the next frame can make it exist;
		// the CaptureScreenshot stub writes a 1x1 PNG.
		File.Delete("shot0.png");
		Input.PressKey(KeyCode.F12);
		Engine.Frame();
		Assert.True(File.Exists("shot0.png"));
	}
}
