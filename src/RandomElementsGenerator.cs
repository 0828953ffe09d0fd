/*
 * While enabled, waits a random minSeconds to maxSeconds, spawns from the named pool, places the
 * element distanceAhead metres downhill of the skier with a random sideways offset, and broadcasts
 * Init to it. Disabling stops the loop, and enabling starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public class RandomElementsGenerator : MonoBehaviour {

	public string poolName = "Ammo";
	public float minSeconds = 3f;
	public float maxSeconds = 6f;
	public float distanceAhead = 120f;
	public float sideways = 2f;

	void OnEnable(){
		StartCoroutine(Generate());
	}

	void OnDisable(){
		StopAllCoroutines();
	}

	IEnumerator Generate(){
		while(true){
			yield return new WaitForSeconds(RandomExt.RandomFloatBetween(minSeconds, maxSeconds));
			// Ahead of the skier, down the slope, at a random sideways offset.
			GameObject element = SmartPool.Spawn(poolName);
			element.transform.position = GlobalStuff.instance.skierTransform.position + Vector3.back * distanceAhead + Vector3.right * RandomExt.RandomFloatBetween(-sideways, sideways);
			element.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
		}
	}
}
