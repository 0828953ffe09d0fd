/*
 * Init raises the FakeSlope speed based on distance travelled plus a random amount up to 1, capped
 * at 32.
 */
using UnityEngine;

public class ChangeSlope : MonoBehaviour 
{
	FakeSlope fakeSlope;
	float originalSlopeSpeed;
	float maxSlope = 32;
	
	void Awake()
	{
		fakeSlope = GetComponent<FakeSlope>();
		originalSlopeSpeed = fakeSlope.slopeSpeed;
	}
	
	void Init()
	{
		// Example: an original speed of 10 at distance 500 gives 10 + 5 + up to 1, so between 15
		// and 16.
		fakeSlope.slopeSpeed = Mathf.Min(originalSlopeSpeed + GlobalStuff.instance.skierPhysicsProperties.distance / 100f + Random.value * 1f, maxSlope);
	}
}
