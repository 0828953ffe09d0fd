/*
 * Adds each Player hit on this object to the shared deerChoke tally and grants achievement 14 when
 * the tally equals 10.
 */
using UnityEngine;

public class CountDeerCollision : MonoBehaviour {
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.deerChoke++;
			if(GlobalStuff.instance.deerChoke == 10){
				MessageboxManager.instance.NewAchivement(14);
			}
		}
	}
}
