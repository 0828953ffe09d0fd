/*
 * Each physics step, pushes the body along its backward axis on the ground plane to imitate
 * sliding downhill, then damps its velocity. This only happens while the game is playing and the
 * body is neither on ice nor in turbo. For PacoFollower objects, distance from the skier scales
 * the push.
 */
using UnityEngine;

public class FakeSlope : MonoBehaviour {

	public float slopeSpeed;
	private float currentSlopeSpeed;
	private Transform myTransform;
	private Rigidbody myRigidbody;
	private SkierPhysicsProperties skierPhysicsProperties;
	private GroundCheck myGroundCheck;

	void Awake(){
		myTransform = transform;
		myRigidbody = rigidbody;
		skierPhysicsProperties = GetComponent<SkierPhysicsProperties>();
		currentSlopeSpeed = slopeSpeed;
		myGroundCheck = GetComponent<GroundCheck>();
	}

	void FixedUpdate(){

		if(tag == "PacoFollower"){
			float travel = Vector3.Distance(GlobalStuff.instance.skierTransform.position,myTransform.position);
			float skierDistance = Mathf.Min(GlobalStuff.instance.skierPhysicsProperties.distance/1500,1);
			// The divisor falls from 50 at skier distance 0 to 25 from distance 1500 on, and the
			// result is clamped to 0.9..1.5. For example, 40 units away early gives 0.8, which is
			// raised to 0.9; 100 units away late gives 4, which is cut to 1.5.
			float fixedTravel = Mathf.Min(Mathf.Max(travel/(50-25*skierDistance),0.9f),1.5f);
			currentSlopeSpeed = slopeSpeed*fixedTravel;
		}

		if(GlobalStuff.instance.gameStatus == "playing" && skierPhysicsProperties.onIce == 0 && !skierPhysicsProperties.turbo){
			float rotationAlpha = - myTransform.rotation.eulerAngles.y;
			// Facing straight along z gives 1. A yaw of 60° gives √0.5 ≈ 0.71. Yaws past about 85°
			// fall under 0.3 and are zeroed.
			float ratio = Mathf.Pow(Mathf.Abs(Mathf.Cos(rotationAlpha*Mathf.Deg2Rad)),0.5f);

			if(ratio < 0.3f){
				ratio = 0;
			}

			if(!myRigidbody.isKinematic){
				Vector3 impulseSlope = -myTransform.forward*currentSlopeSpeed*ratio;
				myRigidbody.velocity += new Vector3(impulseSlope.x,0,impulseSlope.z)*Time.deltaTime*4f;
				// This damping runs every step and bounds the speed the push can build.
				myRigidbody.velocity *= 0.971f;
			}
		}
	}
}
