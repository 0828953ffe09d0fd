using UnityEngine;
using System.Collections;

public static class CoroutineUtilities {

	/// <summary>
	/// Waits in real time, so it ends on time whatever Time.timeScale is.
	/// </summary>
	public static IEnumerator WaitForRealTime(float delay){
		float end = Time.realtimeSinceStartup + delay;
		while(Time.realtimeSinceStartup < end){
			yield return null;
		}
	}
}
