/*
 * Finds every PacoFollower-tagged object closer than weaponRange and broadcasts Explode to each
 * one. A blast that catches five or more also grants achievement 5 and sets timeScale to 0.3 until
 * WaitForRealTime(1) finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplodePacos : MonoBehaviour {


	public float weaponRange = 1;

	public void ExplodePacosInRadius(){
		GameObject[] pacos = GameObject.FindGameObjectsWithTag("PacoFollower");

		List<GameObject> pacosTarget = new List<GameObject>();

		foreach(GameObject paco in pacos){
			// Targets are collected first, so the count is known before any of them explodes.
			if(Vector3.Distance(transform.position,paco.transform.position) < weaponRange){
				pacosTarget.Add(paco);
			}
		}

		// Five or more targets trigger the slow-motion achievement.
		if(pacosTarget.Count >= 5){
			StartCoroutine(BulletTime());
		}

		foreach(GameObject paco in pacosTarget){
			paco.BroadcastMessage("Explode");
		}
	}

	IEnumerator BulletTime(){
		MessageboxManager.instance.NewAchivement(5);
		Time.timeScale = 0.3f;

		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1));
		Time.timeScale = 1f;
	}
}
