/*
 * Each physics step, passes the touch and ground state to the Animator. When Brazeo runs, it plays
 * a pole sound and, if upgrade 2 was bought, adds a push opposite to the parent's forward
 * direction.
 */
using UnityEngine;

public class AnimationsFromPhysics : MonoBehaviour 
{
	public AudioClip brazeoSound;
	Animator myAnimator;
	public GroundCheck myGroundCheck;
	public SkierTouch myTouch;
	public Rigidbody myRigidbody;
	public SkierPhysicsProperties skierPhysicsProperties;
	int megapole;
	
	void Awake()
	{
		myAnimator = GetComponent<Animator>();
	}
	
	void OnEnable()
	{
		if (myTouch != null && PlayerPrefs.GetInt("upgrade-2-bought") == 1)
		{
			megapole = 1;	
			print("isung megapole!!!");
		}
	}
	
	void FixedUpdate()
	{
		if (myTouch != null)
			myAnimator.SetBool("accelerating", myTouch.holding);
		else
			myAnimator.SetBool("accelerating", true);
		myAnimator.SetBool("jumping", !myGroundCheck.grounded);
	}
	
	void Brazeo()
	{
		if (brazeoSound != null)
		{
			MonophonicTracks.instance.Play(brazeoSound, 13, RandomExt.RandomFloatBetween(0.8f, 1.2f), 0.15f);
			
			// The push happens only on the ground, off ice and outside turbo. With megapole at 1,
			// it adds 8 units of velocity.
			if ((megapole > 0) && (skierPhysicsProperties.onIce == 0) && (!skierPhysicsProperties.turbo) && (myGroundCheck.grounded))
				myRigidbody.velocity += (-transform.parent.forward * megapole * 8);
		}
	}
}
