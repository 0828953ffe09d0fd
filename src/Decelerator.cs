/*
 * When a Player-tagged collider enters this trigger, stops the skier by zeroing the velocity of
 * the rigid body cached in Awake.
 */
using UnityEngine;

public class Decelerator : MonoBehaviour {

	private Rigidbody skierRigidbody;

	void Awake(){
		skierRigidbody = GlobalStuff.instance.skier.GetComponent<Rigidbody>();
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			skierRigidbody.velocity = Vector3.zero;
		}
	}
}
