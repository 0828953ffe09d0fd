/*
 * Adds a constant downward force of 35 to the rigidbody every physics step.
 */
using UnityEngine;

public class ApplyGravity : MonoBehaviour 
{
	Rigidbody myRigidbody;
	
	void Awake()
	{
		myRigidbody = rigidbody;
	}
	
	void FixedUpdate () 
	{
		myRigidbody.AddForce(Vector3.down * 35);
	}
}
