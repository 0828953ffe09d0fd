/*
 * Sends a follower flying and then pools it. Explode plays a sound at a random pitch factor, sets
 * exploding, pushes the body up and forward in its own frame, and despawns it two seconds later.
 * Init clears exploding and the onIce counter and picks a new random rotation vector, so a pooled
 * object starts its next use reset.
 */
using UnityEngine;
using System.Collections;

public class ExplodePaco : MonoBehaviour {

	public AudioClip explodeSound;
	private Transform myTransform;
	private FakeSlope fakeSlope;
	private Collider[] colliders;
	private FollowPlayer followPlayer;
	private Rigidbody myRigidbody;
	private SkierPhysicsProperties skierPhysicsProperties;
	private Vector3 rotationRandom;
	public bool exploding;

	void Awake(){
		myTransform = transform;
		colliders = GetComponents<Collider>();
		fakeSlope = GetComponent<FakeSlope>();
		followPlayer = GetComponent<FollowPlayer>();
		myRigidbody = rigidbody;
		skierPhysicsProperties = GetComponent<SkierPhysicsProperties>();
	}

	void Start(){
		Init();
	}

	public void Init(){
		exploding = false;
		skierPhysicsProperties.onIce = 0;
		rotationRandom = new Vector3(Random.value,Random.value,Random.value)*1000;
	}

	public void Explode(){
		StartCoroutine(JumpAndDespawn());
	}

	IEnumerator JumpAndDespawn(){

		MonophonicTracks.instance.Play(explodeSound,8,RandomExt.RandomFloatBetween(0.6f,1.4f));
		exploding = true;
		// With the default force mode, this push acts over one physics step and is divided by the
		// body's mass.
		myRigidbody.AddRelativeForce(new Vector3(0,15000,5000));
		yield return new WaitForSeconds(2f);

		SmartPool.Despawn(gameObject);
	}
}
