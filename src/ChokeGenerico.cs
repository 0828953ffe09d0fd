/*
 * Makes a rigid body react when a Player or PacoFollower object outside layer 9 hits it. The body
 * gets an upward impulse and a spin scaled by impulseAmp, a sound plays at a random pitch factor,
 * the hitter's tag is sent to this object and its children, and choked is set. Init clears choked
 * and zeroes both velocities.
 */
using UnityEngine;

public class ChokeGenerico : MonoBehaviour {

	public AudioClip sound;
	public bool choked;
	private Rigidbody myRigidbody;
	public float impulseAmp = 1f;

	void Awake(){
		myRigidbody = rigidbody;
	}

	private void Init(){
		choked = false;
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;
	}

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.layer != 9){
			if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "PacoFollower"){
				myRigidbody.AddForce(new Vector3(0,40,0)*impulseAmp,ForceMode.Impulse);
				myRigidbody.AddRelativeTorque(new Vector3(100,0,100)*impulseAmp,ForceMode.Impulse);
				MonophonicTracks.instance.Play(sound, 2, RandomExt.RandomFloatBetween(0.8f, 1.2f));
				// DontRequireReceiver lets the message go out even when nothing in the hierarchy
				// has a CollisionFrom method.
				BroadcastMessage("CollisionFrom",collision.gameObject.tag,SendMessageOptions.DontRequireReceiver);
				choked = true;
			}
		}
	}
}
