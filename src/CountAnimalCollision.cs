/*
 * Adds each Player hit on this object to the shared animalChoke tally and grants achievement 12
 * when the tally equals 20.
 */
using UnityEngine;

public class CountAnimalCollision : MonoBehaviour {
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.animalChoke++;
			if(GlobalStuff.instance.animalChoke == 20){
				MessageboxManager.instance.NewAchivement(12);
			}
		}
	}
}
