/*
 * Turns ski spray particles on only while the skier is grounded and not on ice, and checks again
 * every physics step.
 */
using UnityEngine;

public class ActivateSkiParticles : MonoBehaviour 
{
	public GroundCheck groundCheck;
	public SkierPhysicsProperties skierPhysicsProperties;
	ParticleSystem myParticleSystem;
	
	void Awake()
	{
		myParticleSystem = GetComponent<ParticleSystem>();
	}
	
	
	void FixedUpdate()
	{
		myParticleSystem.enableEmission = groundCheck.grounded && skierPhysicsProperties.onIce == 0;
	}
}
