/*
 * Adds each Player hit on this object to the shared tentCounter tally and grants achievement 9
 * when the tally equals 10.
 */
using UnityEngine;

public class CountTentCollision : MonoBehaviour {

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.tentCounter++;
			if(GlobalStuff.instance.tentCounter == 10){
				MessageboxManager.instance.NewAchivement(9);
			}
		}
	}
}
