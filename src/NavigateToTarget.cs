using UnityEngine;

public class NavigateToTarget : MonoBehaviour {

	public Transform target;
	public float speed = 4f;
	private Rigidbody myRigidbody;

	void Awake(){
		myRigidbody = rigidbody;
	}

	void FixedUpdate(){
		// Walks on the ground towards the target, keeping the vertical speed.
		Vector3 direction = target.position - transform.position;
		direction.y = 0;
		myRigidbody.velocity = direction.normalized * speed + Vector3.up * myRigidbody.velocity.y;
	}
}
