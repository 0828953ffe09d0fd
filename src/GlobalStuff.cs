/*
 * Shared game state reached through the static instance: scene references, status strings, per-run
 * counters, the noise seed and the frustum testers. The static GameStarted event is raised through
 * GameStartedEvent. chunkCoord is a fixed-size list of recent chunk coordinates, with the newest
 * first.
 */
using UnityEngine;

public class GlobalStuff : MonoBehaviour {

    public delegate void VoidDelegate();

    public GameObject mainCamera;
    public GameObject skier; // transform is pre-calculated (performance) and stored in skierTransform
    public Transform skierTransform;
    public SkierPhysicsProperties skierPhysicsProperties;
    public SkierProperties skierProperties;
    public SkierTouch skierTouch;
    public CityNamesGenerator cityNamesGenerator;

    /// <summary>
    /// -1 means no weapon is selected.
    /// </summary>
    public int currentWeaponID = -1;
	
    public string gameStatus = "intro";
    public string gameSubStatus = string.Empty;
    public bool usedSecondChance = false;
    public bool busted = false;
    public float wind;

    public Vector3[] chunkCoord;
    public Vector2 randomSeedVector2;

    public PointInFrustumPlanes pointInFrustrumPlanesOut;
    public PointInFrustumPlanes pointInFrustrumPlanesIn;

    public AudioClip ultraDynamiteClip;
    public AudioClip bought;
    public AudioClip select;

    public int animalChoke = 0;
    public int deerChoke = 0;
    public int treeChoke = 0;
    public int horseChoke = 0;
    public int tentCounter = 0;
	public int houseCounter = 0;
	public int iceCounter = 0; // counts how many ice surface was slided in a game

    /// <summary>
    /// Set in Awake only when still null, so the first GlobalStuff to wake wins.
    /// </summary>
    public static GlobalStuff instance = null;

    public static event VoidDelegate GameStarted;

    public static int MetersToCoins(float meters) {
        // Coins grow quadratically with distance and are truncated: 100 m gives 8 + 1.5 = 9.5,
        // which becomes 9 coins.
        return (int)(meters * .08f + Mathf.Pow(meters, 2) * .00015f);
    }

    public static void GameStartedEvent() {
        // A C# event with no subscribers is null, so it is checked before invoking.
        if (GameStarted != null) {
            GameStarted();
        }
    }

    private void Start() {
        ResetGame();
    }

    private void ResetGame() {
        skier.rigidbody.isKinematic = true;
        busted = false;
        gameStatus = "intro";
        wind = 0;
        for (int i = 0; i < chunkCoord.Length; i++) {
            // Zeroed entries mean Vector3.zero counts as already present, so adding it returns
            // false.
            chunkCoord[i] = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns false if the coordinate is already stored. Otherwise it shifts entries right,
    /// dropping the last, and puts the new one first: [A,B,C] plus D becomes [D,A,B].
    /// </summary>
    public bool AddChunkCoordinate(Vector3 newCoord) {
        for (int i = 0; i < chunkCoord.Length; i++) {
            if (chunkCoord[i] == newCoord) {
                return false;
            }
        }

        for (int i = chunkCoord.Length - 1; i > 0; i--) {
            chunkCoord[i] = chunkCoord[i - 1];
        }

        chunkCoord[0] = newCoord;

        return true;
    }

    private void Awake() {

        // Random seed offset between 100 and 100000 per axis, so each session samples a different
        // part of the Perlin field.
        randomSeedVector2 = new Vector2(RandomExt.RandomFloatBetween(100, 100000), RandomExt.RandomFloatBetween(100, 100000));

        for (int i = 0; i < chunkCoord.Length; i++) {
            chunkCoord[i] = Vector3.zero;
        }

        if (instance == null) {
            instance = this;
        }

    }
}
