/*
 * When an object tagged Player or PacoFollower enters, resets its rotation and sets its velocity
 * backward and upward.
 */
using UnityEngine;

public class VelocityTrigger : MonoBehaviour 
{
    void OnTriggerEnter(Collider other) 
	{
	    if (other.tag == "Player" || other.tag == "PacoFollower") 
		{
	        other.transform.rotation = Quaternion.identity;
	        other.rigidbody.velocity = Vector3.back*380+Vector3.up*80;
	    }
	}
}
