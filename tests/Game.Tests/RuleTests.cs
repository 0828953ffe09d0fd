/*
 * Tests for shop states, purchases, data resets, achievement syncing, collisions and scoring. Many
 * tests load twice: the first Load wipes prefs, the test writes prefs, and Load(false) rebuilds
 * the scene so start-up code reads them. Assertions read PlayerPrefs, component fields and the
 * Social and analytics recordings. Tests share static state, which is why the assembly disables
 * parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
	/// <summary>
	/// Resolves on every access, so after a reload it reads the newest scene's globalStuff.
	/// </summary>
	static GlobalStuff G { get { return Play.scene.globalStuff; } }

	/// <summary>
	/// The first Load clears prefs, each key is set to 1, and the second Load keeps them.
	/// </summary>
	static GameScene LoadWith(params string[] keysSetToOne)
	{
		Play.Load();
		foreach (string key in keysSetToOne) PlayerPrefs.SetInt(key, 1);
		return Play.Load(false);
	}

	static ButtonItem Item(string name) { return GameObject.Find(name).GetComponent<ButtonItem>(); }

	[Fact]
	public void ItemStatesFollowBoughtSelectedAndPriceWithEqualPriceAffordable()
	{
		Play.Load();
		PlayerPrefs.SetInt("coins", 500);
		PlayerPrefs.SetInt("weapon-3-bought", 1);
		PlayerPrefs.SetInt("weapon-4-bought", 1);
		PlayerPrefs.SetInt("weapon-4-selected", 1);
		Play.Load(false);
		// 500 coins put upgrade-0 in DisabledPrice, while 499 in the next test gives
		// DisabledNotPrice, so a balance equal to the price counts as affordable.
		Assert.Equal(ButtonItem.ItemStatus.DisabledPrice, Item("upgrade-0").itemStatus);
		Assert.Equal(ButtonItem.ItemStatus.DisabledNotPrice, Item("weapon-1").itemStatus);
		Assert.Equal(ButtonItem.ItemStatus.EnabledNotUsing, Item("weapon-3").itemStatus);
		Assert.Equal(ButtonItem.ItemStatus.EnabledUsing, Item("weapon-4").itemStatus);
		ButtonItem dynamite = Item("upgrade-0");
		Assert.True(dynamite.disabledPrice.activeSelf);
		// Only the one state object that matches the status is active.
		Assert.False(dynamite.disabledNotPrice.activeSelf || dynamite.enabledUsing.activeSelf || dynamite.enabledNotUsing.activeSelf);
	}

	[Fact]
	public void PurchaseOneCoinShortDoesNothing()
	{
		Play.Load();
		PlayerPrefs.SetInt("coins", 499);
		Play.Load(false);
		// With one coin too few, the click leaves coins, the bought flag and the analytics
		// recording untouched.
		Play.Click("upgrade-0");
		Assert.Equal(ButtonItem.ItemStatus.DisabledNotPrice, Item("upgrade-0").itemStatus);
		Assert.Equal(499, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("upgrade-0-bought"));
		Assert.Empty(GoogleAnalyticsV3.received);
	}

	[Fact]
	public void SelectingAWeaponLeavesOnlyItSelected()
	{
		Play.Load();
		// A fresh install has no selected weapon, so the result is -1.
		Assert.Equal(-1, WeaponGUIRefresh.CurrentWeaponID());
		PlayerPrefs.SetInt("weapon-0-bought", 1);
		PlayerPrefs.SetInt("weapon-1-bought", 1);
		PlayerPrefs.SetInt("weapon-1-selected", 1);
		Play.Load(false);
		Assert.Equal(1, WeaponGUIRefresh.CurrentWeaponID());
		Play.Click("weapon-0");
		Assert.Equal(0, WeaponGUIRefresh.CurrentWeaponID());
		// Selecting weapon-0 clears the other weapon's selected flag, so only one stays selected.
		Assert.Equal(0, PlayerPrefs.GetInt("weapon-1-selected"));
		Assert.Equal(ButtonItem.ItemStatus.EnabledUsing, Item("weapon-0").itemStatus);
		Assert.Equal(ButtonItem.ItemStatus.EnabledNotUsing, Item("weapon-1").itemStatus);
	}

	[Fact]
	public void DataLoaderResetsItemsOnVersionChangeOrForceAndMoneyOnlyOnFirstTimeOrRequest()
	{
		// initMoney is written as coins only on the first run.
		Play.Load(true, s => s.global.GetComponent<GameDataLoader>().initMoney = 40);
		Assert.Equal(40, PlayerPrefs.GetInt("coins"));
		PlayerPrefs.SetInt("coins", 75);
		PlayerPrefs.SetInt("weapon-0-bought", 1);
		PlayerPrefs.SetInt("weapon-0-price", 1);
		// With an unchanged version, item prefs such as the price 1 survive a reload.
		Play.Load(false);
		Assert.Equal(1, PlayerPrefs.GetInt("weapon-0-price"));
		// A stored version of 10 differs from the loader's, so item prices reset to 10 and the
		// stored version becomes 11.
		PlayerPrefs.SetInt("version", 10);
		Play.Load(false);
		Assert.Equal(10, PlayerPrefs.GetInt("weapon-0-price"));
		Assert.Equal(11, PlayerPrefs.GetInt("version"));
		PlayerPrefs.SetInt("weapon-0-price", 1);
		// forceReset resets prices even when the version matches, yet keeps coins at 75 and the
		// bought flag.
		Play.Load(false, s => s.global.GetComponent<GameDataLoader>().forceReset = true);
		Assert.Equal(10, PlayerPrefs.GetInt("weapon-0-price"));
		Assert.Equal(75, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("weapon-0-bought"));
		Play.Load(false, s => s.global.GetComponent<GameDataLoader>().resetMoneyAndBoughtItems = true);
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("weapon-0-bought"));
	}

	[Fact]
	public void SyncSendsNothingWhenInSyncOrOffline()
	{
		Play.Load();
		// Once synced, an unlocked achievement is not sent again as progress.
		PlayerPrefs.SetInt("achievement-2-unlocked", 1);
		Play.Load(false);
		Assert.DoesNotContain(Social.received, r => r.StartsWith("progress"));
		PlayerPrefs.SetInt("achievements-gplay-in-sync", 0);
		// With the flag cleared but the device offline, nothing is sent and the flag stays 0.
		Play.Load(false, s => Application.internetReachability = NetworkReachability.NotReachable);
		Assert.DoesNotContain(Social.received, r => r.StartsWith("progress"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievements-gplay-in-sync"));
	}

	[Fact]
	public void FailedOrOfflineReportsClearTheInSyncFlag()
	{
		GameScene scene = Play.Load();
		// A failed report leaves the in-sync flag at 0.
		Social.succeed = false;
		MessageboxManager.instance.NewAchivement(6);
		Assert.Equal(0, PlayerPrefs.GetInt("achievements-gplay-in-sync"));
		PlayerPrefs.SetInt("achievements-gplay-in-sync", 1);
		scene.generators.SetActive(false);
		Play.Start();
		Play.RunUntil(() => G.busted, 60);
		// One more frame after the bust lets the end-of-run score report go out.
		Engine.Frame();
		Assert.Contains(Social.received, r => r.StartsWith("score"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievements-gplay-in-sync"));
		Social.succeed = true;
		PlayerPrefs.SetInt("achievements-gplay-in-sync", 1);
		// Offline, a new achievement is not reported and still clears the flag.
		Application.internetReachability = NetworkReachability.NotReachable;
		Engine.Frame();
		MessageboxManager.instance.NewAchivement(7);
		Assert.Equal(0, PlayerPrefs.GetInt("achievements-gplay-in-sync"));
		Assert.DoesNotContain(Social.received, r => r.Contains("ACHIEVEMENT_7_ID"));
	}

	[Fact]
	public void AchievementIsAnnouncedAndReportedOnlyOnce()
	{
		GameScene scene = Play.Load();
		MessageboxManager.instance.NewAchivement(13);
		// The second call finds the achievement already unlocked, so neither the title nor the
		// report count changes.
		PlayerPrefs.SetString("achievement-13-name", "again");
		MessageboxManager.instance.NewAchivement(13);
		Assert.Equal("Cryptozoology", Play.Label(scene.messagebox, "Title"));
		Assert.Single(Social.received, r => r.Contains("ACHIEVEMENT_13_ID"));
	}

	[Fact]
	public void SecondChanceIsUsedOnlyOnce()
	{
		GameScene scene = LoadWith("upgrade-1-bought");
		scene.generators.SetActive(false);
		Play.Start();
		Engine.Run(1);
		// The second pursuer is made before the first hit and kept inactive, so it can be placed
		// right after the bomb vest is spent.
		GameObject later = Play.Copy("Paco", Vector3.zero);
		later.SetActive(false);
		GameObject paco = Play.Spawn("Paco", new Vector3(0, 0, 2));
		Engine.Run(0.1f);
		Assert.False(G.busted);
		Assert.True(G.usedSecondChance);
		Assert.True(paco.GetComponent<ExplodePaco>().exploding);
		Assert.Equal("bomb vest used", Play.Label(scene.messagebox, "Title"));
		later.transform.position = scene.skier.transform.position + new Vector3(0, 0, 2);
		later.SetActive(true);
		Engine.Run(0.1f);
		Assert.True(G.busted);
	}

	[Fact]
	public void HitAchievementFiresOnTheTenthHitNotTheNinth()
	{
		Play.Load();
		Play.Start();
		Engine.Run(1);
		// Starting at 8, the first tent makes 9 with no unlock, and the second makes 10 and
		// unlocks achievement-9.
		G.tentCounter = 8;
		Play.Spawn("Tent", new Vector3(0, 0, -10));
		Play.RunUntil(() => G.tentCounter == 9, 2);
		Assert.Equal(0, PlayerPrefs.GetInt("achievement-9-unlocked"));
		Play.Spawn("Tent", new Vector3(0, 0, -10));
		Play.RunUntil(() => G.tentCounter == 10, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement-9-unlocked"));
	}

	[Fact]
	public void EqualDistanceIsNotANewBest()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Engine.Run(2);
		// Making the skier kinematic freezes distance, so best-score can equal it exactly. An
		// equal distance then sends no score and leaves the New Best scale at 0.
		scene.skier.rigidbody.isKinematic = true;
		Engine.Run(0.1f);
		float d = G.skierPhysicsProperties.distance;
		PlayerPrefs.SetFloat("best-score", d);
		G.busted = true;
		Engine.Run(1);
		Assert.Equal("ended", G.gameStatus);
		Assert.Equal(d, PlayerPrefs.GetFloat("best-score"));
		Assert.DoesNotContain(Social.received, r => r.StartsWith("score " + (int)d));
		Assert.Equal(0, GameObject.Find("New Best").transform.localScale.x);
	}

	[Fact]
	public void ChunkCoordinatesRejectDuplicatesAndDropTheOldest()
	{
		Play.Load();
		// Three slots. Right is accepted, and a repeat of right is rejected. Zero returns false,
		// and the new array holds only zeros. After up and forward the order is newest first. Back
		// then pushes out right, so right is accepted again.
		G.chunkCoord = new Vector3[3];
		Assert.True(G.AddChunkCoordinate(Vector3.right));
		Assert.False(G.AddChunkCoordinate(Vector3.right));
		Assert.False(G.AddChunkCoordinate(Vector3.zero));
		G.AddChunkCoordinate(Vector3.up);
		G.AddChunkCoordinate(Vector3.forward);
		Assert.Equal(new[] { Vector3.forward, Vector3.up, Vector3.right }, G.chunkCoord);
		Assert.True(G.AddChunkCoordinate(Vector3.back));
		Assert.True(G.AddChunkCoordinate(Vector3.right));
	}

	[Fact]
	public void MetersToCoinsGrowsQuadratically()
	{
		// 100 m gives 9 coins, 1000 m gives 230 and 2000 m gives 760, so doubling the distance
		// gives about 3.3 times the coins.
		Assert.Equal(9, GlobalStuff.MetersToCoins(100));
		Assert.Equal(230, GlobalStuff.MetersToCoins(1000));
		Assert.Equal(760, GlobalStuff.MetersToCoins(2000));
	}

	[Fact]
	public void FivePursuersInOneBlastGiveBulletTimeAndTheAchievementButFourDoNot()
	{
		Play.Load();
		// First round: four copies at x 100 to 103 and a blast at x 100, giving no slow motion and
		// no unlock. Second round: five copies, giving timeScale 0.3 and achievement-5. The 2.5
		// seconds between rounds let timeScale return to 1.
		for (int count = 4; count <= 5; count++)
		{
			for (int i = 0; i < count; i++) Play.Copy("Paco", new Vector3(100 + i, 0, 0));
			// The blast is the tank trigger's explosion prefab, instantiated and initialised
			// without a tank.
			GameObject blast = (GameObject)Object.Instantiate(GameObject.Find("Pool Tank").GetComponent<SmartPool>().Prefab.GetComponentsInChildren<ExplodeTankTrigger>()[0].explosionPrefab);
			blast.transform.position = new Vector3(100, 0, 0);
			blast.BroadcastMessage("Init");
			Assert.Equal(count == 5 ? 1 : 0, PlayerPrefs.GetInt("achievement-5-unlocked"));
			Assert.Equal(count == 5 ? 0.3f : 1f, Time.timeScale);
			Engine.Run(2.5f);
		}
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DynamiteStartsWithABlastAndTurbo()
	{
		GameScene scene = LoadWith("upgrade-0-bought");
		Play.Start();
		// One frame after start, dynamite has turned turbo on and audio source 3 has the
		// ultra-dynamite clip. After three seconds turbo is off and the skier is past 100 m.
		Engine.Frame();
		Assert.True(G.skierPhysicsProperties.turbo);
		Assert.Equal("ultra-dynamite", scene.audio.GetComponents<AudioSource>()[3].clip.name);
		Engine.Run(3);
		Assert.False(G.skierPhysicsProperties.turbo);
		Assert.True(G.skierPhysicsProperties.distance > 100);
	}

	[Fact]
	public void DeadStopAndTankBlastGates()
	{
		GameScene scene = Play.Load();
		Play.Start();
		Engine.Run(2);
		// The stop object brings the skier below speed 1 within a second. The tank then
		// deactivates on contact and throws the skier upward faster than 40.
		Play.Spawn("Stop", new Vector3(0, 0, -10));
		Play.RunUntil(() => scene.skier.rigidbody.velocity.magnitude < 1, 1);
		Assert.True(scene.skier.rigidbody.velocity.magnitude < 1);
		GameObject tank = Play.Spawn("Tank", new Vector3(0, 0, -5));
		Play.RunUntil(() => !tank.activeSelf, 2);
		Assert.False(tank.activeSelf);
		Assert.True(scene.skier.rigidbody.velocity.y > 40);
		Assert.NotNull(GameObject.Find("Explosion"));
	}
}
