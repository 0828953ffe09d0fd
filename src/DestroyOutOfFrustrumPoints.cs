/*
 * Polls the listed points every 0.1 to 0.4 seconds and destroys the object once none of them
 * passes the camera test held by GlobalStuff.
 */
using UnityEngine;
using System.Collections;

public class DestroyOutOfFrustrumPoints : MonoBehaviour {
	public Transform[] Points;

	void Start(){
		Init();
	}

	void Init(){
		StopAllCoroutines();
		StartCoroutine(DestroyOutOfFrustrumCoroutine());
	}
	
	IEnumerator DestroyOutOfFrustrumCoroutine(){
		while(true){
			bool OutOfFrustum = true;
			
			// One point in view is enough to keep the object. An empty Points array counts as out
			// of view.
			for(int i = 0; i < Points.Length; i++){
				if(GlobalStuff.instance.pointInFrustrumPlanesOut.PointInCamera(Points[i].position)){
					OutOfFrustum = false;
					break;
				}
			}
			
			if(OutOfFrustum){
				Destroy(gameObject);
			}
			
			// The random part of the wait keeps objects started together from polling on the same
			// frame.
			yield return new WaitForSeconds(0.1f+Random.value*0.3f);
		}
	}
}
