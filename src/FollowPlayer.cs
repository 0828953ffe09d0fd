/*
 * While grounded, eases this object's rotation to look away from the skier on the horizontal
 * plane. It uses the skier's z only when that is below its own, and otherwise faces purely
 * sideways. The turning rate grows every physics step, grounded or not.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	private Transform myTransform;
	private GroundCheck myGroundCheck;
	public float rotationSmoothLerp = 2;

	void Awake(){
		myTransform = transform;
		myGroundCheck = GetComponent<GroundCheck>();
	}

	void FixedUpdate(){

		if(myGroundCheck.grounded){

			Vector3 direction = myTransform.position - new Vector3(GlobalStuff.instance.skierTransform.position.x,myTransform.position.y,Mathf.Min(GlobalStuff.instance.skierTransform.position.z,myTransform.position.z));

			myTransform.rotation = Quaternion.Lerp(myTransform.rotation,Quaternion.LookRotation(direction),Time.deltaTime*rotationSmoothLerp);
		}

		// At 50 steps a second this adds 0.015 per second, taking the default 2 to 2.9 after one
		// minute.
		rotationSmoothLerp += 0.0003f;
	}
}
