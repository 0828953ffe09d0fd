// The game scene, built in code as the Unity scene joined the scripts: each object with its
// components and the fields the scene sets. Shared by the example program and the tests.
using System;
using UnityEngine;

/// <summary>
/// Build creates every object of the game scene and returns a GameScene whose public fields point
/// at the objects callers reach for. Make and With are public so that TrailerScene builds with them
/// too.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Layer index given to the ground. Each GroundCheck mask is 1 &lt;&lt; groundLayer, which is
	/// 256, so its check only meets objects on this layer.
	/// </summary>
	public const int groundLayer = 8;
	/// <summary>
	/// Filled by Build. firstPaco is a placed copy of the Paco prefab; the others are scene
	/// objects.
	/// </summary>
	public GameObject global, skier, mainCamera, home, store, gaming, busted, messagebox, audio, generators, firstPaco;
	public GlobalStuff globalStuff;

	/// <summary>
	/// Parents the object before setting its local position, so the position is relative to the
	/// parent, or is a world position when parent is null. It then adds the components in the order
	/// given.
	/// </summary>
	public static GameObject Make(string name, GameObject parent, Vector3 localPosition, params Type[] types)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		foreach (Type type in types) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Builds an unparented object at the origin, flagged as a prefab. Every template handed to a
	/// pool or to Instantiate comes from here.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = Make(name, null, Vector3.zero, types);
		go.isPrefab = true;
		return go;
	}

	static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		// Reuses a BoxCollider already added through the types list, as Paco, Obstacle and Gate
		// do, instead of adding a second one.
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Each pool is its own root object. PoolName is the string SmartPool.Spawn is called with, so
	/// it must match the skier's weaponPools, the generators' pool lists and
	/// RandomElementsGenerator's "Ammo".
	/// </summary>
	static void Pool(string name, GameObject prefab)
	{
		SmartPool pool = Make("Pool " + name, null, Vector3.zero, typeof(SmartPool)).GetComponent<SmartPool>();
		pool.PoolName = name;
		pool.Prefab = prefab;
	}

	/// <summary>
	/// The clip carries only its name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Every screen fades its alpha from 0 to 1 over 0.3 s. The tween is left disabled with its
	/// factor at 1 when shown or 0 when hidden, so the screen starts at the end or the start of
	/// that fade without playing it.
	/// </summary>
	static GUIScreenSwitcher ScreenOf(string name, GameObject parent, bool shown)
	{
		GameObject go = Make(name, parent, Vector3.zero, typeof(UIWidget), typeof(TweenAlpha), typeof(GUIScreenSwitcher));
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		tween.from = 0;
		tween.to = 1;
		tween.duration = 0.3f;
		tween.enabled = false;
		tween.tweenFactor = shown ? 1 : 0;
		GUIScreenSwitcher switcher = go.GetComponent<GUIScreenSwitcher>();
		switcher.ShowAnimation = tween;
		// An empty array, not null.
		switcher.buttons = new UIButton[0];
		return switcher;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make(name, parent, Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
	}

	/// <summary>
	/// Fetches the component of type T, hands it to set for inline configuration and returns it, so
	/// a configured component can be kept, as the skier's GroundCheck is.
	/// </summary>
	public static T With<T>(GameObject go, Action<T> set) where T : class
	{
		T c = go.GetComponent<T>();
		set(c);
		return c;
	}

	// A pursuer: physics on the fake slope, caught-check, explosion; it follows the skier or its history.
	static GameObject Paco(string name, Type follow, GameObject explosion)
	{
		// The follow type goes in among the other components: FollowPlayer for Paco, FollowHistory
		// for Paco History.
		GameObject paco = Prefab(name, typeof(Rigidbody), typeof(BoxCollider), typeof(SkierPhysicsProperties), typeof(FakeSlope), typeof(GroundCheck),
			typeof(ApplyGravity), follow, typeof(CheckDistanceToSkier), typeof(ExplodePaco), typeof(Enemy), typeof(ChangeSlope));
		paco.tag = "PacoFollower";
		// A centre 1 up with a height of 2 puts the box from y 0 to 2, standing on the object's
		// origin.
		Box(paco, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
		// Slightly above the skier's slope speed of 10.
		paco.GetComponent<FakeSlope>().slopeSpeed = 11.5f;
		// The floor check is a child at the pursuer's origin, at its feet.
		With<GroundCheck>(paco, g => { g.floorCheck = Make("Floor Check", paco, Vector3.zero).transform; g.layerMask = 1 << groundLayer; });
		paco.GetComponent<CheckDistanceToSkier>().explosionPrefab = explosion;
		paco.GetComponent<ExplodePaco>().explodeSound = Clip("paco-explode");
		// Just above the box top at 2.
		Make("Siren", paco, new Vector3(0, 2.2f, 0), typeof(Baliza));
		return paco;
	}

	// An obstacle knocked over by the skier or a pursuer, counted for its achievement.
	static GameObject Obstacle(string name, Vector3 size, params Type[] types)
	{
		// DespawnOutOfFrustrumPoints is always added; the types list adds the behaviour specific
		// to each obstacle.
		GameObject go = Prefab(name, typeof(Rigidbody), typeof(BoxCollider), typeof(DespawnOutOfFrustrumPoints));
		foreach (Type type in types) go.AddComponent(type);
		// Using half the height as the centre makes the box stand on the origin: Tree, of size (1,
		// 5, 1), gets centre y 2.5 and spans 0 to 5.
		Box(go, new Vector3(0, size.y / 2, 0), size, false);
		go.GetComponent<DespawnOutOfFrustrumPoints>().Points = new Transform[] { go.transform };
		// Only obstacles carrying ChokeGenerico get a hit clip, named after the obstacle, e.g.
		// "Tree-hit". The horse uses Choke instead and gets its clip separately.
		ChokeGenerico choke = go.GetComponent<ChokeGenerico>();
		if (choke != null) choke.sound = Clip(name + "-hit");
		return go;
	}

	static GameObject Gate(string name, Type type)
	{
		GameObject go = Prefab(name, typeof(BoxCollider), type, typeof(DespawnOutOfFrustrumPoints));
		// A trigger 8 wide, 2 tall and 2 deep, standing on the origin; the given type reacts to
		// what passes through.
		Box(go, new Vector3(0, 1, 0), new Vector3(8, 2, 2), true);
		go.GetComponent<DespawnOutOfFrustrumPoints>().Points = new Transform[] { go.transform };
		return go;
	}

	/// <summary>
	/// Steps run in a fixed order. The engine and the GlobalStuff singleton are reset, GlobalStuff
	/// is created, then the world, pools, generators and GUI follow. GlobalStuff's references are
	/// filled last, once every object they point at exists.
	/// </summary>
	public static GameScene Build()
	{
		Engine.Reset();
		// Clears the singleton left by an earlier build, so the new GlobalStuff becomes the
		// instance.
		GlobalStuff.instance = null;
		GameScene scene = new GameScene();

		// GlobalStuff first, so it wakes first.
		GameObject global = scene.global = Make("GlobalStuff", null, Vector3.zero, typeof(GlobalStuff), typeof(GameDataLoader),
			typeof(GooglePlayServicesSingleton), typeof(InternetConection), typeof(AchievementsCheck), typeof(CityNamesGenerator));
		GlobalStuff g = scene.globalStuff = global.GetComponent<GlobalStuff>();
		global.GetComponent<CityNamesGenerator>().cityNames = new string[] { "Pine Hollow", "Cold Creek", "White Peak", "Frost Valley" };

		// The skier rides a flat ground, thick so that a tilted body is pushed out of it upwards;
		// its top is at y = 0. FakeSlope does the slope.
		GameObject ground = Make("Ground", null, new Vector3(0, -50, -40000), typeof(BoxCollider), typeof(Renderer), typeof(AnimatedUVs));
		// Must be groundLayer so the GroundCheck masks see it.
		ground.layer = groundLayer;
		Box(ground, Vector3.zero, new Vector3(4000, 100, 100000), false);
		// Only the second UV coordinate scrolls.
		ground.GetComponent<AnimatedUVs>().uvAnimationRate = new Vector2(0, 0.2f);

		GameObject skier = scene.skier = Make("Skier", null, Vector3.zero, typeof(Rigidbody), typeof(BoxCollider), typeof(SkierPhysicsProperties),
			typeof(SkierProperties), typeof(SkierTouch), typeof(SkierHistory), typeof(GroundCheck), typeof(FakeSlope), typeof(ApplyGravity), typeof(SkierWeaponManager));
		skier.tag = "Player";
		// Same 1 by 2 by 1 box as the pursuers.
		Box(skier, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
		skier.GetComponent<SkierHistory>().length = 40;
		skier.GetComponent<FakeSlope>().slopeSpeed = 10;
		// Kept in a local because the animation and snow components below need the same
		// GroundCheck.
		GroundCheck groundCheck = With<GroundCheck>(skier, c => { c.floorCheck = Make("Floor Check", skier, Vector3.zero).transform; c.layerMask = 1 << groundLayer; });
		skier.GetComponent<SkierWeaponManager>().weaponPools = new string[] { "Shot 0", "Shot 1", "Shot 2", "Shot 3", "Shot 4" };
		GameObject model = Make("Skier Model", skier, Vector3.zero, typeof(Animator), typeof(AnimationsFromPhysics));
		With<Animator>(model, a => { a.clipEvent = "Brazeo"; a.clipBool = "accelerating"; a.clipLength = 0.5f; });
		With<AnimationsFromPhysics>(model, a => { a.brazeoSound = Clip("brazeo"); a.myGroundCheck = groundCheck; a.myTouch = skier.GetComponent<SkierTouch>();
			a.myRigidbody = skier.rigidbody; a.skierPhysicsProperties = skier.GetComponent<SkierPhysicsProperties>(); });
		With<ActivateSkiParticles>(Make("Snow", skier, Vector3.zero, typeof(ParticleSystem), typeof(ActivateSkiParticles)),
			a => { a.groundCheck = groundCheck; a.skierPhysicsProperties = skier.GetComponent<SkierPhysicsProperties>(); });
		// 25 up and 25 uphill of the skier, tagged for the end camera, and aimed at where the
		// skier stands now, the origin.
		GameObject endView = Make("End View", skier, new Vector3(0, 25, 25));
		endView.tag = "EndCameraTransform";
		endView.transform.LookAt(skier.transform.position);

		// The main camera sits under a holder until the first GameStarted detaches it.
		GameObject holder = Make("Camera Holder", null, Vector3.zero);
		// Eight units uphill and three up from the holder, looking at (0, 1, 0), the centre of the
		// skier's box.
		GameObject cam = scene.mainCamera = Make("Main Camera", holder, new Vector3(0, 3, 8), typeof(Camera), typeof(FollowObjectPosition),
			typeof(CameraManager), typeof(ChangeBg), typeof(TweenTransform));
		cam.tag = "MainCamera";
		cam.transform.LookAt(new Vector3(0, 1, 0));
		// Unparented world anchors. Zoom in and zoom out look downhill at (0, 0, -40); zoom jump
		// looks down at the origin from higher up.
		GameObject zoomIn = Make("Zoom In", null, new Vector3(0, 8, 20)), zoomOut = Make("Zoom Out", null, new Vector3(0, 15, 35)), zoomJump = Make("Zoom Jump", null, new Vector3(0, 30, 30));
		zoomIn.transform.LookAt(new Vector3(0, 0, -40));
		zoomOut.transform.LookAt(new Vector3(0, 0, -40));
		zoomJump.transform.LookAt(Vector3.zero);
		With<FollowObjectPosition>(cam, f => { f.zoomInTransform = zoomIn.transform; f.zoomOutTransform = zoomOut.transform; f.zoomJumpTransform = zoomJump.transform; });
		cam.GetComponent<ChangeBg>().newBg = new Color(0.6f, 0.8f, 1f);
		// Disabled so it does not play on its own; once enabled it runs for 2 s.
		With<TweenTransform>(cam, t => { t.enabled = false; t.duration = 2; });
		// The outer view bounds where the world exists, the inner one what the player sees.
		Camera outer = Make("View Out", cam, Vector3.zero, typeof(Camera), typeof(PointInFrustumPlanes)).GetComponent<Camera>();
		// A 120 degree field of view and a far plane at 300, against the inner view's default
		// field of view and far plane at 150.
		outer.fieldOfView = 120;
		outer.farClipPlane = 300;
		Camera inner = Make("View In", cam, Vector3.zero, typeof(Camera), typeof(PointInFrustumPlanes)).GetComponent<Camera>();
		inner.farClipPlane = 150;

		// Audio: one-clip tracks, and the music tracks with their filters.
		GameObject audio = scene.audio = Make("Audio", null, Vector3.zero, typeof(MonophonicTracks), typeof(BgMusicTracks));
		BgMusicTracks music = audio.GetComponent<BgMusicTracks>();
		// tracks, lpfs and smoothCutoff are index-aligned: entry i of each belongs to track object
		// i, so all three hold two entries.
		music.tracks = new AudioSource[2];
		music.lpfs = new AudioLowPassFilter[2];
		music.smoothCutoff = new float[] { 1, 2 };
		for (int i = 0; i < 2; i++)
		{
			GameObject track = Make("Music " + i, audio, Vector3.zero, typeof(AudioSource), typeof(AudioLowPassFilter));
			music.tracks[i] = track.GetComponent<AudioSource>();
			music.tracks[i].clip = Clip("music-" + i);
			music.lpfs[i] = track.GetComponent<AudioLowPassFilter>();
			music.lpfs[i].cutoffFrequency = 0;
		}

		// Pooled world: the explosion, pursuers, obstacles, gates, ammo and shots.
		GameObject explosion = Prefab("Explosion", typeof(ExplosionDespawn), typeof(ExplodePacos), typeof(ExplodeSoundFX));
		explosion.GetComponent<ExplosionDespawn>().delay = 1.5f;
		explosion.GetComponent<ExplodePacos>().weaponRange = 30;
		explosion.GetComponent<ExplodeSoundFX>().soundFX = Clip("explosion");
		Make("Fire", explosion, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>().enableEmission = false;

		GameObject paco = Paco("Paco", typeof(FollowPlayer), explosion);
		GameObject pacoHistory = Paco("Paco History", typeof(FollowHistory), explosion);
		// Kinematic, so forces and gravity do not move it.
		pacoHistory.rigidbody.isKinematic = true;
		pacoHistory.GetComponent<FollowHistory>().noiseAmp = 4;

		GameObject tree = Obstacle("Tree", new Vector3(1, 5, 1), typeof(ChokeGenerico), typeof(CountTreeCollision));
		GameObject horse = Obstacle("Horse", new Vector3(1, 2, 2.5f), typeof(Choke), typeof(NavigateToTarget), typeof(Animator), typeof(AutoAnimateNPC),
			typeof(ChokeExplodeHorse), typeof(CountHorseCollision), typeof(CountAnimalCollision), typeof(PlayRandomAudioClip));
		// The target is a child 10 ahead along the horse's +z, so it moves with the horse.
		// NavigateToTarget then keeps walking the horse along its own forward at its speed, never
		// arriving.
		horse.GetComponent<NavigateToTarget>().target = Make("Horse Target", horse, new Vector3(0, 0, 10)).transform;
		horse.GetComponent<Choke>().horseClip = Clip("horse");
		horse.GetComponent<ChokeExplodeHorse>().explosionPrefab = explosion;
		horse.GetComponent<PlayRandomAudioClip>().clips = new AudioClip[] { Clip("neigh-0"), Clip("neigh-1") };
		GameObject deer = Obstacle("Deer", new Vector3(1, 2, 2), typeof(ChokeGenerico), typeof(CountDeerCollision), typeof(CountAnimalCollision));
		GameObject tent = Obstacle("Tent", new Vector3(3, 2, 3), typeof(ChokeGenerico), typeof(CountTentCollision));
		GameObject house = Obstacle("House", new Vector3(6, 5, 6), typeof(ChokeGenerico), typeof(CountHouseCollision));
		house.GetComponent<ChokeGenerico>().impulseAmp = 0.5f;

		// Unlike the obstacles, a bush has no Rigidbody, its box is a trigger, and it is destroyed
		// rather than despawned out of view.
		GameObject bush = Prefab("Bush", typeof(BoxCollider), typeof(ChokeGenericoFake), typeof(DestroyOutOfFrustrumPoints));
		Box(bush, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
		bush.GetComponent<ChokeGenericoFake>().soundFX = Clip("bush");
		bush.GetComponent<DestroyOutOfFrustrumPoints>().Points = new Transform[] { bush.transform };

		GameObject boost = Gate("Boost", typeof(VelocityTrigger));
		GameObject turbo = Gate("Turbo", typeof(ChangePlayerVelocityOnTrigger));
		turbo.GetComponent<ChangePlayerVelocityOnTrigger>().clip = Clip("turbo");
		// Not a Gate: it has no frustum despawn, and its lifetime is DespawnAfterSeconds' 20 s.
		GameObject stop = Prefab("Stop", typeof(BoxCollider), typeof(Decelerator), typeof(DespawnAfterSeconds));
		Box(stop, new Vector3(0, 1, 0), new Vector3(8, 2, 2), true);
		stop.GetComponent<DespawnAfterSeconds>().seconds = 20;
		GameObject tank = Prefab("Tank", typeof(DespawnOutOfFrustrumPoints), typeof(ChangeSkyColor));
		tank.GetComponent<DespawnOutOfFrustrumPoints>().Points = new Transform[] { tank.transform };
		// The tank's trigger is a child carrying the explosion: a 4 by 3 by 6 box standing on the
		// tank's origin.
		GameObject tankTrigger = Make("Tank Trigger", tank, Vector3.zero, typeof(BoxCollider), typeof(ExplodeTankTrigger));
		Box(tankTrigger, new Vector3(0, 1.5f, 0), new Vector3(4, 3, 6), true);
		tankTrigger.GetComponent<ExplodeTankTrigger>().explosionPrefab = explosion;

		GameObject ammo = Prefab("Ammo", typeof(BoxCollider), typeof(DespawnAfterSeconds));
		// SkierWeaponManager.OnTriggerEnter looks for this tag to despawn the ammo and raise
		// NewAmmo.
		ammo.tag = "Ammo";
		Box(ammo, new Vector3(0, 1, 0), new Vector3(6, 2, 2), true);
		ammo.GetComponent<DespawnAfterSeconds>().seconds = 15;
		// Ranges are listed by weapon id, so Shot i gets ranges[i] and Shot 4 gets 40. The pool
		// names match the skier's weaponPools, and each shot lasts 1 s.
		float[] ranges = { 10, 12, 15, 20, 40 };
		for (int i = 0; i < 5; i++)
		{
			GameObject shot = Prefab("Shot " + i, typeof(ExplodePacos), typeof(ExplodePacosOnInit), typeof(DespawnAfterSeconds));
			shot.GetComponent<ExplodePacos>().weaponRange = ranges[i];
			shot.GetComponent<DespawnAfterSeconds>().seconds = 1;
			Pool("Shot " + i, shot);
		}
		// Each pool takes its prefab's name, e.g. "Paco History", which is the string the
		// generators spawn by.
		foreach (GameObject prefab in new GameObject[] { tree, paco, pacoHistory, horse, deer, tent, house, bush, boost, turbo, stop, tank, ammo })
			Pool(prefab.name, prefab);

		// The generators go with the skier and spawn around it, between the outer and inner views;
		// the elements grid is set off so that no pursuer stands in the skier's lane.
		GameObject generators = scene.generators = Make("Generators", null, Vector3.zero, typeof(FollowTransform));
		generators.GetComponent<FollowTransform>().target = skier.transform;
		// Trees spawn 100 downhill of the skier, using Perlin thresholds from 0.55 to 0.65 over 12
		// sections.
		With<GenerateElementsWithPerlin>(Make("Trees", generators, new Vector3(0, 0, -100), typeof(GenerateElementsWithPerlin)),
			p => { p.poolName = "Tree"; p.perlinThresholdMin = 0.55f; p.perlinThresholdMax = 0.65f; p.sections = 12; });
		// Ammo is not in this list; it comes only from the ammo generator.
		With<GenerateGenericElements>(Make("Elements", generators, new Vector3(15, 0, -100), typeof(GenerateGenericElements)),
			p => { p.poolNames = new string[] { "Paco", "Bush", "Horse", "Deer", "Turbo", "Tent", "House", "Paco History", "Boost", "Stop", "Tank" }; p.sections = 8; });
		RandomElementsGenerator ammoGenerator = Make("Ammo Generator", null, Vector3.zero, typeof(RandomElementsGenerator)).GetComponent<RandomElementsGenerator>();
		// RandomElementsGenerator starts its spawn loop in OnEnable, so while it is disabled no
		// ammo appears. GUIManager gets a reference to it below.
		ammoGenerator.enabled = false;

		// The first pursuer waits uphill.
		scene.firstPaco = (GameObject)UnityEngine.Object.Instantiate(paco);
		scene.firstPaco.transform.position = new Vector3(0, 0, 60);

		// GUI screens.
		GameObject root = Make("UI Root", null, Vector3.zero);
		GUIScreenSwitcher loader = ScreenOf("Loader", root, true);
		loader.gameObject.AddComponent<FinishLoadScene>();
		loader.gameObject.AddComponent<AdaptLoader>();
		// The loader starts opaque, at the beginning of the fade that GUIManager plays from 1 to 0.
		With<TweenAlpha>(loader.gameObject, t => { t.from = 1; t.tweenFactor = 0; t.duration = 1; t.eventReceiver = loader.gameObject; t.callWhenFinished = "TweenFinished"; });
		GUIScreenSwitcher loaderMego = ScreenOf("Loader Mego", root, false);
		GUIScreenSwitcher homeSwitcher = ScreenOf("Container Home", root, true);
		GameObject home = scene.home = homeSwitcher.gameObject;
		Label("Coins", home).gameObject.AddComponent<CoinsRefresh>();
		// StartGameOnClick hides this home switcher when a run starts, and acts only while
		// gameStatus is "intro".
		Make("Play", home, Vector3.zero, typeof(UIButton), typeof(StartGameOnClick)).GetComponent<StartGameOnClick>().HomeSwitcher = homeSwitcher;
		GUIScreenSwitcher storeSwitcher = ScreenOf("Container Store", root, false);
		GameObject store = scene.store = storeSwitcher.gameObject;
		// Same component as the store's Back button below, with the two switchers passed in
		// swapped roles.
		With<BackToHomeOnClick>(Make("Store", home, Vector3.zero, typeof(UIButton), typeof(BackToHomeOnClick)), b => { b.HomeSwitcher = storeSwitcher; b.StoreSwitcher = homeSwitcher; });
		// The logo starts under the loader, and ReparentToHomeContainer is given home as its new
		// parent.
		With<ReparentToHomeContainer>(Make("Logo", loader.gameObject, new Vector3(0, 200, 0), typeof(UISprite), typeof(ReparentToHomeContainer)), r => r.newParent = home);

		Label("Store Coins", store).gameObject.AddComponent<CoinsRefresh>();
		With<BackToHomeOnClick>(Make("Back", store, Vector3.zero, typeof(UIButton), typeof(BackToHomeOnClick)), b => { b.HomeSwitcher = homeSwitcher; b.StoreSwitcher = storeSwitcher; });
		GoogleAnalyticsV3 analytics = Make("Analytics", null, Vector3.zero, typeof(GoogleAnalyticsV3)).GetComponent<GoogleAnalyticsV3>();
		GameObject items = Make("Items", store, Vector3.zero);
		// Values of i from 0 to 4 make weapons with ids 0 to 4, and 5 to 8 make upgrades with ids
		// 0 to 3: i = 6 gives "upgrade-1" with id 1.
		for (int i = 0; i < 9; i++)
		{
			bool weapon = i < 5;
			GameObject item = Make((weapon ? "weapon-" : "upgrade-") + (weapon ? i : i - 5), items, Vector3.zero, typeof(UIButton), typeof(ButtonItem));
			ButtonItem b = item.GetComponent<ButtonItem>();
			b.weapon = weapon;
			b.id = weapon ? i : i - 5;
			b.googleAnalytics = analytics;
			// Four state children per item; the two price labels sit under the two disabled
			// states.
			b.disabledPrice = Make("Disabled Price", item, Vector3.zero);
			b.disabledNotPrice = Make("Disabled Not Price", item, Vector3.zero);
			b.enabledUsing = Make("Enabled Using", item, Vector3.zero);
			b.enabledNotUsing = Make("Enabled Not Using", item, Vector3.zero);
			b.price1 = Label("Price", b.disabledPrice);
			b.price2 = Label("Price", b.disabledNotPrice);
			b.nameLabel = Label("Name", item);
			b.descriptionLabel = Label("Description", item);
			b.sprite = Make("Sprite", item, Vector3.zero, typeof(UISprite)).GetComponent<UISprite>();
		}

		GUIScreenSwitcher gamingSwitcher = ScreenOf("Container Gaming", root, false);
		GameObject gaming = scene.gaming = gamingSwitcher.gameObject;
		GameObject weaponHud = Make("Weapon", gaming, Vector3.zero, typeof(WeaponGUIRefresh));
		With<WeaponGUIRefresh>(weaponHud, w => { w.weaponSprite = Make("Weapon Sprite", weaponHud, Vector3.zero, typeof(UISprite)).GetComponent<UISprite>(); w.ammoLabel = Label("Ammo", weaponHud); });

		GUIScreenSwitcher bustedSwitcher = ScreenOf("Container Busted", root, false);
		GameObject busted = scene.busted = bustedSwitcher.gameObject;
		UILabel newBest = Label("New Best", busted);
		newBest.text = "New best!";
		// Hidden until a new best plays its scale from zero to one.
		With<TweenScale>(newBest.gameObject.AddComponent<TweenScale>().gameObject, t => { t.from = Vector3.zero; t.tweenFactor = 0; t.enabled = false; });

		GUIScreenSwitcher messageboxSwitcher = ScreenOf("Messagebox", root, false);
		GameObject messagebox = scene.messagebox = messageboxSwitcher.gameObject;
		With<MessageboxManager>(messagebox.AddComponent<MessageboxManager>().gameObject, m => { m.messageboxSwitcher = messageboxSwitcher;
			m.titleLabel = Label("Title", messagebox); m.textLabel = Label("Text", messagebox); m.sprite = Make("Icon", messagebox, Vector3.zero, typeof(UISprite)).GetComponent<UISprite>(); });
		// Mute is handed the audio object holding the one-clip and music tracks.
		Make("Mute", root, Vector3.zero, typeof(UIButton), typeof(DisableAudioOnClick)).GetComponent<DisableAudioOnClick>().objectsToDisable = new GameObject[] { audio };

		With<GUIManager>(Make("GUI", root, Vector3.zero, typeof(GUIManager)), m => {
			// The distance label lives on the gaming screen; the total and money labels live on
			// the busted screen.
			m.ammoGenerator = ammoGenerator; m.distanceLabel = Label("Distance", gaming);
			m.bustedSwitcher = bustedSwitcher; m.loaderSwitcher = loader; m.loaderMegoSwitcher = loaderMego; m.homeSwitcher = homeSwitcher; m.gamingSwitcher = gamingSwitcher;
			m.totalMetersLabel = Label("Total Meters", busted); m.moneyMeters = Label("Money", busted); m.reloadAmmoFX = Clip("reload"); m.newBestAnimation = newBest.GetComponent<TweenScale>(); });

		// GlobalStuff's references are set only here, after every object they name exists;
		// chunkCoord gets 8 entries.
		g.mainCamera = cam;
		g.skier = skier;
		g.skierTransform = skier.transform;
		g.skierPhysicsProperties = skier.GetComponent<SkierPhysicsProperties>();
		g.skierProperties = skier.GetComponent<SkierProperties>();
		g.skierTouch = skier.GetComponent<SkierTouch>();
		g.cityNamesGenerator = global.GetComponent<CityNamesGenerator>();
		g.chunkCoord = new Vector3[8];
		g.pointInFrustrumPlanesOut = outer.GetComponent<PointInFrustumPlanes>();
		g.pointInFrustrumPlanesIn = inner.GetComponent<PointInFrustumPlanes>();
		g.ultraDynamiteClip = Clip("ultra-dynamite");
		g.bought = Clip("bought");
		g.select = Clip("select");
		return scene;
	}
}
