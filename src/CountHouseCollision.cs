/*
 * Adds each Player hit on this object to the shared houseCounter tally and grants achievement 10
 * when the tally equals 10.
 */
using UnityEngine;

public class CountHouseCollision : MonoBehaviour {

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.houseCounter++;
			if(GlobalStuff.instance.houseCounter == 10){
				MessageboxManager.instance.NewAchivement(10);
			}
		}
	}
}
