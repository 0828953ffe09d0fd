/*
 * While enabled, checks every 1 to 2 seconds whether the object is more than 50 units above the
 * skier on y and, if so, returns it to SmartPool. OnDisable stops the check, and the next enable
 * starts a fresh one.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	private Transform myTransform;

	void Awake(){
		myTransform = transform;
	}

	void OnEnable(){
		StartCoroutine(CheckIfPool());
	}

	void OnDisable(){
		StopAllCoroutines();
	}
	
	IEnumerator CheckIfPool(){
		while(true){
			if(myTransform.position.y > GlobalStuff.instance.skier.transform.position.y + 50){
				SmartPool.Despawn(gameObject);
			}
			yield return new WaitForSeconds(1f + Random.value);
		}
	}
	

}
