/*
 * Adds each Player hit on this object to the shared treeChoke tally and grants achievement 6 when
 * the tally equals 50.
 */
using UnityEngine;

public class CountTreeCollision : MonoBehaviour {

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			GlobalStuff.instance.treeChoke++;
			if(GlobalStuff.instance.treeChoke == 50){
				MessageboxManager.instance.NewAchivement(6);
			}
		}
	}
}
