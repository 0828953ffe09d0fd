using UnityEngine;

public static class RandomExt {

	/// <summary>
	/// A random float between min and max, both included.
	/// </summary>
	public static float RandomFloatBetween(float min, float max){
		return Random.Range(min, max);
	}
}
