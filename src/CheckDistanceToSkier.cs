/*
 * Each physics step, measures the distance from this chaser to the skier. If it is within
 * bustedThreshold, off ice and not exploding, it either spends the one-time second chance from
 * upgrade 1 or ends the run by setting busted. Beyond despawnTreshold, it despawns itself.
 */
using UnityEngine;

public class CheckDistanceToSkier : MonoBehaviour 
{
	public float bustedThreshold = 5;
	public float despawnTreshold = 300;
	
	Transform myTransform;
	SkierPhysicsProperties skierPhysicsProperties;
	ExplodePaco explodePaco;
	public GameObject explosionPrefab;

	void Awake()
	{
		myTransform = transform;
		// These components are read from this same object, so onIce and exploding describe the
		// chaser itself, not the skier.
		skierPhysicsProperties = GetComponent<SkierPhysicsProperties>();
		explodePaco = GetComponent<ExplodePaco>();
		// The shared second-chance flag is reset each time a chaser wakes up.
		GlobalStuff.instance.usedSecondChance = false;
	}
	
	void FixedUpdate()
	{
		float distance = Vector3.Distance(GlobalStuff.instance.skierTransform.position, myTransform.position);
		if ((distance < bustedThreshold) && (skierPhysicsProperties.onIce == 0) && (!explodePaco.exploding))
		{
			if ((PlayerPrefs.GetInt("upgrade-1-bought") == 1) && (!GlobalStuff.instance.usedSecondChance))
			{
				GlobalStuff.instance.usedSecondChance = true;
				MessageboxManager.instance.NewMessagebox(PlayerPrefs.GetString("upgrade-1-name") + " used", "That was close!", "upgrade-1");
				// The second chance explodes every object tagged PacoFollower and spawns an
				// explosion at this chaser.
				GameObject[] pacos = GameObject.FindGameObjectsWithTag("PacoFollower");
				foreach (GameObject aPaco in pacos)
					aPaco.BroadcastMessage("Explode", SendMessageOptions.DontRequireReceiver);
				GameObject explosion = Instantiate(explosionPrefab) as GameObject;
				explosion.transform.position = myTransform.position;
				explosion.BroadcastMessage("Init");
			}
			else
				GlobalStuff.instance.busted = true;
		}
		else if (distance > despawnTreshold)
		{
			// Example: 301 units away with the default threshold of 300, this object is handed to
			// SmartPool.Despawn.
			SmartPool.Despawn(gameObject);
		}
	}
}
