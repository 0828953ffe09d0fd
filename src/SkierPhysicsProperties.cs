using UnityEngine;
using System.Collections;

public class SkierPhysicsProperties : MonoBehaviour {

	// Metres run down the slope (towards -z) since the start.
	public float distance;
	public float speed;
	public int onIce = 0;
	public bool turbo = false;

	public float turboSeconds = 2f;
	public float turboForce = 60f;

	private Transform myTransform;
	private Rigidbody myRigidbody;
	private float startZ;

	void Awake(){
		myTransform = transform;
		myRigidbody = rigidbody;
		startZ = myTransform.position.z;
	}

	void FixedUpdate(){
		distance = Mathf.Max(startZ - myTransform.position.z, 0);
		speed = myRigidbody.velocity.magnitude;
	}

	/// <summary>
	/// Turbo for turboSeconds, pushing the body down the slope; FakeSlope leaves it alone meanwhile.
	/// </summary>
	public void ApplyTurbo(){
		StopCoroutine("Turbo");
		StartCoroutine("Turbo");
	}

	IEnumerator Turbo(){
		turbo = true;
		float end = Time.time + turboSeconds;
		while(Time.time < end){
			myRigidbody.AddForce(-myTransform.forward * turboForce * myRigidbody.mass);
			yield return new WaitForFixedUpdate();
		}
		turbo = false;
	}
}
