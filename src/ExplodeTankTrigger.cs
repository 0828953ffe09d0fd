/*
 * When a Player or PacoFollower enters the trigger, resets its rotation and launches it backward
 * and upward. It then spawns an explosion here, broadcasts Init to it, and returns the parent
 * object to SmartPool.
 */
using UnityEngine;

public class ExplodeTankTrigger : MonoBehaviour {

	public GameObject explosionPrefab;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" || other.tag == "PacoFollower"){
			other.transform.rotation = Quaternion.identity;
			// The sideways term runs from -24 when Random.value is 0 to +24 when it is 1. The
			// result is x in [-24, 24], y = 80, z = -180.
			other.rigidbody.velocity = Vector3.back*180 + Vector3.up*80 + (Vector3.left*24 + Vector3.right*48*Random.value);
			GameObject explosion = Instantiate(explosionPrefab) as GameObject;
			explosion.transform.position = transform.position;
			explosion.BroadcastMessage("Init");
			SmartPool.Despawn(transform.parent.gameObject);
		}
	}
}
