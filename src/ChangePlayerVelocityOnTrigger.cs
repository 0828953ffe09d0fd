/*
 * A trigger that gives the skier a turbo and plays a sound with slightly varied pitch when an
 * object tagged Player enters.
 */
using UnityEngine;

public class ChangePlayerVelocityOnTrigger : MonoBehaviour 
{
	public AudioClip clip;

	SkierPhysicsProperties skierPhysicsProperties;
	
	void Awake()
	{
		// GlobalStuff.instance and its skier must already be set when this Awake runs.
		skierPhysicsProperties = GlobalStuff.instance.skier.GetComponent<SkierPhysicsProperties>();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player")
		{
			skierPhysicsProperties.ApplyTurbo();
			MonophonicTracks.instance.Play(clip, 2, RandomExt.RandomFloatBetween(0.8f, 1.2f));
		}
	}
}
