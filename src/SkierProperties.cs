using UnityEngine;

public class SkierProperties : MonoBehaviour {

	// The run ends when life is 0 or less.
	public int life = 1;
}
