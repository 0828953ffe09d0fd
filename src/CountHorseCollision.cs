/*
 * Adds each Player hit on this object to the shared horseChoke tally and grants achievement 7 when
 * the tally equals 10 and achievement 8 when it equals 20.
 */
using UnityEngine;

public class CountHorseCollision : MonoBehaviour {
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.horseChoke++;
			if(GlobalStuff.instance.horseChoke == 10){
				MessageboxManager.instance.NewAchivement(7);
			}
			if(GlobalStuff.instance.horseChoke == 20){
				MessageboxManager.instance.NewAchivement(8);
			}
		}
	}
}
