/*
 * Returns the object to SmartPool a set number of seconds after each enable. StopAllCoroutines
 * first drops any countdown still pending from an earlier enable.
 */
using UnityEngine;
using System.Collections;

public class DespawnAfterSeconds : MonoBehaviour {
	public float seconds = 5f;
	void OnEnable(){
		StopAllCoroutines();
		StartCoroutine(DespawnDelayed(seconds));
	}
	
	IEnumerator DespawnDelayed(float delay){
		yield return new WaitForSeconds(delay);
		SmartPool.Despawn(gameObject);
	}
}
