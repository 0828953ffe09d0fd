/*
 * Static helpers that the tests share for driving the game scene. Load resets the Social and
 * GoogleAnalyticsV3 recordings, sets reachability to online, builds a new scene and runs two
 * seconds of frames. It stores that scene in the static field, so Spawn and any code reading scene
 * must run after a Load. Click, Start and RunUntil drive input and frames, and the other helpers
 * create objects or read their state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the game scene as a fresh install and plays it as a player would.
public static class Play
{
	public static GameScene scene;

	/// <summary>
	/// setup runs after Build but before the first frames, so fields it changes are already set
	/// when start-up code runs. With clearPrefs false, prefs saved by earlier steps carry into the
	/// new scene.
	/// </summary>
	public static GameScene Load(bool clearPrefs = true, System.Action<GameScene> setup = null)
	{
		if (clearPrefs) PlayerPrefs.DeleteAll();
		Social.succeed = true;
		Social.received.Clear();
		GoogleAnalyticsV3.received.Clear();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		scene = GameScene.Build();
		if (setup != null) setup(scene);
		Engine.Run(2);
		return scene;
	}

	public static void Click(string name) { Program.Click(name); }

	public static void Start(bool hold = true)
	{
		Click("Play");
		Input.SetTouch(hold);
	}

	/// <summary>
	/// The position is relative to the skier. Init goes to every component that has one, and
	/// DontRequireReceiver lets objects without an Init through.
	/// </summary>
	public static GameObject Spawn(string pool, Vector3 offset)
	{
		GameObject go = SmartPool.Spawn(pool);
		go.transform.position = scene.skier.transform.position + offset;
		go.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
		return go;
	}

	public static GameObject Copy(string pool, Vector3 position)
	{
		// Instantiates the pool's prefab directly, so the pool does not hand out the copy and it
		// gets no Init.
		GameObject go = (GameObject)Object.Instantiate(GameObject.Find("Pool " + pool).GetComponent<SmartPool>().Prefab);
		go.transform.position = position;
		return go;
	}

	public static GameObject[] Active(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Concat(GameObject.FindGameObjectsWithTag("PacoFollower")).Where(g => g.name == name).ToArray(); }

	public static string Label(GameObject screen, string name) { return screen.GetComponentsInChildren<UILabel>().First(l => l.gameObject.name == name).text; }

	public static float Alpha(GameObject screen) { return screen.GetComponent<UIWidget>().alpha; }

	public static void RunUntil(System.Func<bool> done, float seconds)
	{
		// Counts 60 frames per second and checks done before each frame. For example, 2 seconds
		// allows at most 120 frames, fewer if done turns true first.
		for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
	}
}
