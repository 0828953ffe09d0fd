/*
 * On Start and again on disable, resets its velocity, facing and navigation. When hit by the
 * Player or a PacoFollower, it stops navigating and walking, is launched upward and spun, and
 * plays a horse sound.
 */
using UnityEngine;

public class Choke : MonoBehaviour 
{
	public AudioClip horseClip;
	
	void Start () 
	{
		Init();
	}
	
	/// <summary>
	/// Resetting here means the object already has zero velocity and navigation turned on when it
	/// is next enabled.
	/// </summary>
	void OnDisable()
	{
		Init();	
	}
	
	void Init()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.rotation = Quaternion.Euler(0, -90, 0);
		GetComponent<NavigateToTarget>().enabled = true;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if ((collision.gameObject.tag == "Player") || (collision.gameObject.tag == "PacoFollower"))
		{	
			GetComponent<NavigateToTarget>().enabled = false;
			
			GetComponent<AutoAnimateNPC>().walking = false;
			
			rigidbody.AddRelativeForce(new Vector3(0, 40, 0), ForceMode.Impulse);
			rigidbody.AddRelativeTorque(new Vector3(100, 0, 100), ForceMode.Impulse);			
			
			MonophonicTracks.instance.Play(horseClip, 1, RandomExt.RandomFloatBetween(0.8f, 1.2f));
		}
	}
}
