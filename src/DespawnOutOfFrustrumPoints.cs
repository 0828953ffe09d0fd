/*
 * Polls the listed points every 0.1 to 0.4 seconds. Once none of them passes the camera test held
 * by GlobalStuff, it returns the object to SmartPool.
 */
using UnityEngine;
using System.Collections;

public class DespawnOutOfFrustrumPoints : MonoBehaviour {
	public Transform[] Points;

	void Start(){
		Init();
	}

	void Init(){
		StopCoroutine("DespawnOutOfFrustrumCoroutine");
		StartCoroutine(DespawnOutOfFrustrumCoroutine());
	}
	
	IEnumerator DespawnOutOfFrustrumCoroutine(){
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
				SmartPool.Despawn(gameObject);
			}
			
			// The wait is 0.1 s plus up to 0.3 s at random, so objects started together do not
			// poll on the same frame.
			yield return new WaitForSeconds(0.1f+Random.value*0.3f);
		}
	}
}
